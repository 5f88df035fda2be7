/*
 * Shows a reward popup for coins or dash tickets and keeps GameData.popupTypeList in step with the
 * popup's visibility. OnEnable adds REWARD_POPUP at most once and OnDisable removes it, so closing
 * through onSelectClose also deregisters it. initRewardPopup restarts the opening tween from zero
 * scale. isCompleteOpen stays false from then until completeOpenPopup is called.
 */
using UnityEngine;

public class RewardPopupManager : MonoBehaviour {

	public GameObject rewardBg;
	public GameObject dashTicketPanel;
	public GameObject coinPanel;

	public GameObject coinLabel;
	public GameObject effect;
	public UILabel descriptionLabel;

	bool _isCompleteOpen = false;

	public bool isCompleteOpen {
		get {
			return _isCompleteOpen;
		}
	}

	/// <summary>
	/// The light effect (4 frames, 0.25 s each) is set up once on load; onSelectClose stops it.
	/// </summary>
	void Awake() {
		effect.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, "ui_unlock_light", 4, 0.25f);
	}
	
	void OnEnable() {
		if(!GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.REWARD_POPUP)) {
			GameData.getInstance().popupTypeList.Add(GameData.POPUP_TYPE.REWARD_POPUP);
		}

		Debug.Log("REWARD POPUP ENABLE");
	}

	void OnDisable() {
		if(GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.REWARD_POPUP)) {
			GameData.getInstance().popupTypeList.Remove(GameData.POPUP_TYPE.REWARD_POPUP);
		}


		Debug.Log("REWARD POPUP DISABLE");
	}

	public void completeOpenPopup() {
		_isCompleteOpen = true;
	}
	
	public void initRewardPopup(GameData.REWARD_TYPE rewardType, int count) {
		_isCompleteOpen = false;
		rewardBg.GetComponent<TweenScale>().enabled = true;
		rewardBg.GetComponent<TweenScale>().ResetToBeginning();
		rewardBg.transform.localScale = new Vector3(0f, 0f, 0f);

		dashTicketPanel.SetActive(false);
		coinPanel.SetActive(false);
		// Any reward type other than these two leaves both panels hidden.
		if(rewardType == GameData.REWARD_TYPE.DASH_TICKET) {
			dashTicketPanel.SetActive(true);
			descriptionLabel.text = LanguageManager.getInstance().getStartDash() + " x " + count;
		}
		else if(rewardType == GameData.REWARD_TYPE.COIN) {
			coinPanel.SetActive(true);
			coinLabel.GetComponent<UILabel>().text = count.ToString();
		}
	}

	public void onSelectClose() {
		effect.GetComponent<AnimationManager>().stopAnimation();
		this.gameObject.SetActive(false);
	}
}
