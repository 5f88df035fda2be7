/*
 * Sets and saves a review-popup count from the play count, then keeps a callback; closing the
 * popup, directly or after opening the review page, runs that callback and hides the object.
 * showReviewPopup must run before onClose, since only it sets the callback.
 */
using UnityEngine;

public class ReviewPopupManager : MonoBehaviour {

	System.Action _showResult;

	// Use this for initialization
	void Start () {
	
	}

	public void showReviewPopup(System.Action showResult) {
		// Tiers are checked from highest down, so playCount 60 sets the count to 2; below 15
		// leaves the stored count unchanged.
		if(GameData.getInstance().playData.playCount >= 100) {
			GameData.getInstance().playData.reviewPopupCount = 3;
		}
		else if(GameData.getInstance().playData.playCount >= 50) {
			GameData.getInstance().playData.reviewPopupCount = 2;
		}
		else if(GameData.getInstance().playData.playCount >= 15) {
			GameData.getInstance().playData.reviewPopupCount = 1;
		}

		SaveData.getInstance().setData(SaveData.SAVE_DATA.REVIEW_POPUP_COUNT, GameData.getInstance().playData.reviewPopupCount.ToString());
		SaveData.getInstance().updateSaveData();

		_showResult = showResult;
	}

	public void moveReviewPage() {
		GameData.getInstance().playData.reviewPopupCount = 9;
		SaveData.getInstance().setData(SaveData.SAVE_DATA.REVIEW_POPUP_COUNT, GameData.getInstance().playData.reviewPopupCount.ToString());
		SaveData.getInstance().updateSaveData();
		PluginManager.getInstance().moveReviewPage();

		onClose();
	}

	public void onClose() {
		_showResult();

		this.gameObject.SetActive(false);
	}
}
