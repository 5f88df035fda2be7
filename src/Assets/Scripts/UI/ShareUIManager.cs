/*
 * Sets up the share image. The best-score sprite and the label's x position (145 or 245) depend on
 * whether the score is a character best. The title follows the language, with English for anything
 * but Korean.
 */
using UnityEngine;

public class ShareUIManager : MonoBehaviour 
{
	public UISprite bestText;
	public UILabel scoreLabel;
	public UISprite title;


	public void initShareUI(bool isCharacterBest, int score)
	{
		if(isCharacterBest == true)
		{
			bestText.spriteName = "ui_share_score";
			scoreLabel.transform.localPosition = new Vector3(145, 457, 0f);
		}
		else
		{
			bestText.spriteName = "ui_share_bestscore";
			scoreLabel.transform.localPosition = new Vector3(245, 457, 0f);
		}

		if(LanguageManager.getInstance().languageType == LanguageManager.LANGUAGE_TYPE.KOREAN)
		{
			title.spriteName = "ui_share_title_kr";
		}
		else
		{
			title.spriteName = "ui_share_title_en";
		}

		scoreLabel.text = score.ToString();

	}
}
