/*
 * Runs an exit-confirmation popup that also advertises another game. While the popup is enabled,
 * it keeps a single PROMOTION_POPUP entry in the shared GameData popup list. Start fixes the
 * layout. initPromotionPopup sets the localized text, the title sprite and the download button
 * sprite, and starts the promo clip. The Yes button quits. The No button deactivates the popup,
 * which lets OnDisable remove its list entry. The download button counts the tap, saves the count
 * and opens the store page.
 */
using UnityEngine;
using System.Collections.Generic;

public class PromotionPopupManager : MonoBehaviour
{
	public GameObject title;
	public UILabel descriptionLabel;

	public GameObject bg;
	public GameObject logo;
	public GameObject promotionAnimation;
	public GameObject downloadButton;
	public GameObject yesNoPanel;
	public GameObject animationPanel;
	public GameObject closeButton;

	private void OnEnable()
	{
		// The Contains check keeps the entry unique across repeated enable cycles.
		if(!GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.PROMOTION_POPUP))
			GameData.getInstance().popupTypeList.Add(GameData.POPUP_TYPE.PROMOTION_POPUP);
	}
	
	private void OnDisable()
	{
		// Mirrors OnEnable, so the entry exists only while the popup is active.
		if(GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.PROMOTION_POPUP))
			GameData.getInstance().popupTypeList.Remove(GameData.POPUP_TYPE.PROMOTION_POPUP);
	}

	private void Start()
	{
		bg.GetComponent<UISprite>().spriteName = "ui_exit_popup_bg";
		bg.GetComponent<UISprite>().MakePixelPerfect();
		// The 4x scale is applied after the pixel-perfect sizing of the new sprite.
		bg.transform.localScale = new Vector3(4f, 4f, 1f);

		// 종료 버튼 삭제
		closeButton.SetActive(false);

		// 팝업 등장 연출
		yesNoPanel.SetActive(true);
		
		// 위치 조정
		yesNoPanel.transform.localPosition = new Vector3(0,0,0);
		logo.transform.localPosition = new Vector3(0f, 71f, 0);
		animationPanel.transform.localPosition = new Vector3(0f,0,0);
		
		// The label is switched on here. initPromotionPopup supplies its text.
		descriptionLabel.enabled = true;
	}

	public void initPromotionPopup()
	{
		descriptionLabel.text = LanguageManager.getInstance().getExitGame();

		LanguageManager.LANGUAGE_TYPE lanType = LanguageManager.getInstance().languageType;
		
		// Any language not listed below falls back to the English title sprite.
		if(lanType == LanguageManager.LANGUAGE_TYPE.KOREAN)
			title.GetComponent<tk2dSprite>().SetSprite("ui_exit_title_Stairs_kr");
		else if(lanType == LanguageManager.LANGUAGE_TYPE.JAPANESE)
			title.GetComponent<tk2dSprite>().SetSprite("ui_exit_title_Stairs_jp");
		else if(lanType == LanguageManager.LANGUAGE_TYPE.CHINESE_SCH)
			title.GetComponent<tk2dSprite>().SetSprite("ui_exit_title_Stairs_sch");
		else if(lanType == LanguageManager.LANGUAGE_TYPE.CHINESE_TCH)
			title.GetComponent<tk2dSprite>().SetSprite("ui_exit_title_Stairs_tch");
		else
			title.GetComponent<tk2dSprite>().SetSprite("ui_exit_title_Stairs_en");

		// Shows "play" when the promoted game is already installed, and "download" otherwise.
		if(GameData.getInstance().isInstallInfiniteStaircase)
			downloadButton.GetComponent<UISprite>().spriteName = "ui_exit_button_play";
		else
			downloadButton.GetComponent<UISprite>().spriteName = "ui_exit_button_download";

		promotionAnimation.GetComponent<tk2dSpriteAnimator>().Play("promotion_infinitestairs");
	}

	#region onSelect
	public void onSelectYesButton()
	{
		Application.Quit();
	}

	public void onSelectNoButton()
	{
		// Deactivating the popup triggers OnDisable, which removes the popup-list entry.
		gameObject.SetActive(false);
	}

	public void onSelectDownloadButton()
	{
		// The counter is increased in memory, stored as a string, and written out by
		// updateSaveData before the page opens.
		GameData.getInstance().playData.promotionIOS++;
		SaveData.getInstance ().setData(SaveData.SAVE_DATA.PROMOTION_IOS, GameData.getInstance().playData.promotionIOS.ToString());
		SaveData.getInstance().updateSaveData();

		PluginManager.getInstance().moveAndroidReviewPage("com.pelrobex.InfiniteStaircase");
	}
	#endregion
}
