/*
 * Lists the calls that other scripts make on the running game: sounds and music, popups, panels
 * and shops, the game camera and hero position, starting the game, and Google Play Games sign-in,
 * several of them taking Action callbacks that default to null.
 */
using UnityEngine;
using System;

// What the other scripts reach of the running game (GameData.getMainGame()); MainGame is the one.
public interface IMainGame
{
	void activeMissionNew(bool isNew);
	void destoryObject(GameObject obj);
	GameObject getMainUI(GameData.MAIN_UI mainUI);
	GameObject getPvpTopUI();
	GameObject getRealtimePvpTopUI();
	int getScore();
	int getTailCount();
	void hideBonusPanel();
	void hideConnectPanel();
	void initGPGSLogin();
	void initGameCamera();
	bool isGPGSLogin();
	void playAudioClip(AudioClip audioClip);
	void playBGM();
	void playBuySound();
	void playClearSound();
	void playCountAnimation();
	void playGameOverSound();
	void playSound(string fileName);
	void removeGameObject();
	void runEnemyDropAction();
	void setActiveGPGS(bool isActive);
	void setGameCameraMove(bool isEnable);
	void setHeroPosition(float posX, float posY);
	/// <summary>
	/// Default values of optional arguments declared here are the ones used by calls made through
	/// IMainGame, whatever defaults the implementing class declares, so changing them changes those
	/// callers.
	/// </summary>
	void showCoinShop(Action closeCoinShop = null);
	void showConnectPanel(string connectText = "connect", float showTime = -1, Action completeShowTime = null);
	void showGemShop(Action closeGemShop = null);
	void showInterstitial();
	void showPopup(PopupManager.POPUP_TYPE popupType, string text, Action onYes = null, Action onNo = null);
	void showPromotionPopup();
	void showRealtimePvpResultPopup();
	void showResultPopup();
	void showRewardPopup(GameData.REWARD_TYPE rewardType, int count);
	void showRewardSlotPopup(Action completeCloseSlotPopup);
	void showStageModePopup();
	/// <summary>
	/// The three ids are nullable, so a caller passes null for any of them it has no value for.
	/// </summary>
	void showUnlockPopup(GameData.UNLOCK_TYPE unlockType, GameData.TRAIN_ID? trainID, GameData.TAIL_ID? tailID, GameData.MAP_ID? mapID, Action onClosePopup);
	void startGame();
	void stopBGM();
	void tryGPGSLogin();
	void tryGPGSLogout();
	void upLever();
	void updateBgTileList(GameData.MAP_ID mapID, bool isOff = false);
	void updateMainTitle();
}
