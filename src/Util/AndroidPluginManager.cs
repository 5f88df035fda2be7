using UnityEngine;

#if UNITY_ANDROID
public class AndroidPluginManager : MonoBehaviour {
	private AndroidJavaObject _activity;
	private static AndroidPluginManager _instance;
	public static AndroidJavaClass jc;
	
	public static string strLog = string.Empty;
	
	public static AndroidPluginManager GetInstance()
	{
		if (_instance == null)
		{
			_instance = new GameObject( "AndroidPluginManager" ).AddComponent<AndroidPluginManager>();
		}
		return _instance;
	}

	void Awake () {
		jc = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		_activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
	}

	public void callSendFirebase(string category, string action, string label) {
		_activity.Call("unityCallSendFirebase", category, action, label);
	}

	public void callSendGoogleAnalytics(string category, string action, string label) {
		_activity.Call ("unityCallSendGoogleAnalytics", category, action, label);
	}

	public void callShowVideoAd() {
		_activity.Call ("unityCallShowVideoAd");
	}

	public void callIsLoadedVideoAd() {
		_activity.Call ("unityCallIsLoadedVideoAd");
	}

	public void callAndroid() {
		_activity.Call ("unityCallAndroid");
	}

	public void callBuyItem(int index) {
		Debug.Log ("AC UNITY BUY ITEM = " + index);
		_activity.Call ("unityCallBuyItem", index);
	}

	public void callShowInterstitial() {
		_activity.Call("unityCallShowInterstitial");
	}

	public void callShowBanner() {
		_activity.Call("unityCallShowBanner");
	}

	public void callHideBanner() {
		_activity.Call("unityCallHideBanner");
	}
	
	public void callRefreshBanner() {
		_activity.Call ("unityCallRefreshBanner");
	}
	
	public void callMessageBox(string message) {

		LanguageManager.LANGUAGE_TYPE languageType = LanguageManager.getInstance ().languageType;
		
		_activity.Call ("unityCallShowMessageBox", message);
	}

	public void callSendEMail() {
		_activity.Call ("unityCallSendEMail");
	}
	
	public void callShowLogMessage(string message) {
		
		_activity.Call ("showMessage", message);
		
		
	}

	public void callExecuteGame(string packageName) {
		_activity.Call ("unityCallExecuteGame", packageName);
	}

}
#endif
