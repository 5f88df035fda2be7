/*
 * Wraps the Google Play Games saved-game client for a single save slot. Opening the slot is the
 * entry point. When the open succeeds, the callback stores the returned metadata and branches on
 * GPGSManager's nextExecute to save, delete or offer a restore popup. Every later commit, delete
 * or read uses that stored metadata, so each one needs a successful open first. Every path ends in
 * _hideConnectPanel, which hides the panel and clears nextExecute, either directly or from the
 * write or read callback.
 */
using System;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
public class GPGSGameSave : MonoBehaviour {

	/// <summary>
	/// Created lazily by getInstance. Unity's null check also reports a destroyed component as
	/// null, so a new GameObject is made in that case.
	/// </summary>
	static GPGSGameSave _gameSave = null;

	bool _isEmptyData = false;

	// Local object used to communicate with the platform APIs.
	ISavedGameMetadata _metaData = null;

	public bool isEmptyData {

		get {

			return _isEmptyData;
		}
	}

	public static GPGSGameSave getInstance() {

		if(_gameSave == null) {

			_gameSave = new GameObject("GPGSGameSave").AddComponent<GPGSGameSave>();
		}

		return _gameSave;
	}

	public void initSaveGame() {

		Debug.Log("GPGS INIT SAVE");

		string saveName = "infinitetrain_savedata";

		// open data file from google
		openSaveGame(saveName);
	}

	#region Save & Load

	/// <summary>
	/// Reads from the network only and resolves conflicts automatically by keeping the copy with
	/// the longest playtime. The result goes to OnSavedGameOpened.
	/// </summary>
	public void openSaveGame(string fileName) {
		
		// input file name to find save data file
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

		// open save data file
		savedGameClient.OpenWithAutomaticConflictResolution(fileName, DataSource.ReadNetworkOnly, ConflictResolutionStrategy.UseLongestPlaytime, OnSavedGameOpened);
	}

	void OnConflictCallback(    
		IConflictResolver resolver,    
		ISavedGameMetadata original,    
		byte[] originalData,    
		ISavedGameMetadata unmerged,    
		byte[] unmergedData) 
	{  

		// Resolves a conflict by keeping the unmerged version.
		resolver.ChooseMetadata(unmerged);
	}

	// 데이터 파일 열기
	// status : 파일 가져다 쓸 수 있는지
	// game : 파일 자체 성보
	public void OnSavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game) {

		// Set when an asynchronous save or delete will hide the panel itself. LOAD leaves it
		// false, so the panel is hidden and nextExecute is cleared while the restore popup is
		// still showing.
		bool isProgressing = false;

		Debug.Log("GPGS SAVE OPEN");

		if(status == SavedGameRequestStatus.Success) {

			string savaDataExplain = game.Description;

			// Kept for later CommitUpdate, Delete and ReadBinaryData calls, which all work on this
			// handle.
			_metaData = game;

			// 계정 저장 체크
			if(GPGSManager.getInstance().nextExecute == GPGSManager.NEXT_EXCUTE.SAVE) {

				isProgressing = true;

				saveGame(SaveData.getInstance().getSaveData(), default(TimeSpan), 1);

			} else if(GPGSManager.getInstance().nextExecute == GPGSManager.NEXT_EXCUTE.DELETE) {

				isProgressing = true;

				deleteSaveGame();

			} else if(GPGSManager.getInstance().nextExecute == GPGSManager.NEXT_EXCUTE.LOAD) {

				showRestorePopup();
			}

		} else {

			string errorDescription = string.Empty;

			if(LanguageManager.getInstance().languageType == LanguageManager.LANGUAGE_TYPE.KOREAN) {

				errorDescription = "저장 중 에러가 발생했습니다. ";
			} else {

				errorDescription = "Save File Open Error";
			}

			GameData.getInstance().getMainGame().showPopup(PopupManager.POPUP_TYPE.OK, errorDescription, null, null);
		}
		
		if(isProgressing == false) {

			_hideConnectPanel();
		}
	}

	void _hideConnectPanel() {

		// 패널 안보이기
		GameData.getInstance().getMainGame().hideConnectPanel();

		// Clearing nextExecute means a later open does nothing beyond hiding the panel, unless a
		// caller sets it again.
		GPGSManager.getInstance().nextExecute = null;
	}

	public void deleteSaveGame() {

		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

		// No completion callback is passed, so the panel is hidden right after the request is
		// made.
		savedGameClient.Delete(_metaData);

		_hideConnectPanel();
	}

	public void saveGame(string savedData, TimeSpan totalPlayTime, int saveVersion) {
		
		Debug.Log("GPGS TRY SAVE");

		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();

		// The builder has no fields set, so the commit changes no metadata and only replaces the
		// stored bytes.
		SavedGameMetadataUpdate updatedMetadata = builder.Build();

		savedGameClient.CommitUpdate(_metaData, updatedMetadata, _stringToByte(savedData), OnSavedGameWritten);
	}

	public void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game) {

		if(status == SavedGameRequestStatus.Success) {

			PluginManager.getInstance().showMessageBox(LanguageManager.getInstance().getTranslateMessage(GameData.TRANSLATE_MESSAGE_TYPE.SAVE_COMPLETE));

			Debug.Log("GPGS SAVE WRITTEN SUCCESS");
		} else {

			PluginManager.getInstance().showMessageBox(LanguageManager.getInstance().getTranslateMessage(GameData.TRANSLATE_MESSAGE_TYPE.SAVE_FAILED));

			Debug.Log("GPGS SAVE WRITTEN FAILED");
		}

		_hideConnectPanel();
	}

	public void showRestorePopup() {

		GameData.getInstance().getMainGame().showPopup(PopupManager.POPUP_TYPE.YESNO, LanguageManager.getInstance().getRestoreDescription(), loadGameData, _hideConnectPanel);
	}

	public void loadGameData() {

		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

		savedGameClient.ReadBinaryData(_metaData, OnSavedGameDataRead);
	}

	void _exitGame() {

		Application.Quit();
	}

	string _byteToString(byte[] strByte) {

		// Both helpers use Encoding.Default, so the bytes depend on the platform's default
		// encoding. The two must stay paired for a save to read back unchanged.
		return Encoding.Default.GetString(strByte);
	}

	byte[] _stringToByte(string str) {

		return Encoding.Default.GetBytes(str);
	}

	public void OnSavedGameDataRead(SavedGameRequestStatus status, byte[] data) {

		if( status == SavedGameRequestStatus.Success) {
			string loadData = _byteToString(data);

			// Overwrites the local save with the cloud copy before telling the user.
			SaveData.getInstance().replaceSaveData(loadData);

			Debug.Log("GPGS SAVE READ SUCCESS = " + loadData);

			// Confirming this popup calls _exitGame, which quits the application.
			GameData.getInstance().getMainGame().showPopup(PopupManager.POPUP_TYPE.OK, LanguageManager.getInstance().getRestoreComplete(), _exitGame, null);
		} else {
			PluginManager.getInstance().showMessageBox(LanguageManager.getInstance().getTranslateMessage(GameData.TRANSLATE_MESSAGE_TYPE.LOAD_FAILED));
		}

		_hideConnectPanel();
	}
	#endregion
}
