using UnityEngine;


public class PluginManager
{
	private static PluginManager _pluginManager;

	public static PluginManager getInstance() {
		if (_pluginManager == null) {
			_pluginManager = new PluginManager();
		}

		return _pluginManager;
	}

	public void sendGoogleAnalytics(string category, string action, string label) {
		#if UNITY_ANDROID
		AndroidPluginManager.GetInstance ().callSendGoogleAnalytics (category, action, label);
		#endif
	}

	public void showVideoAd() {
		#if UNITY_ANDROID
		AndroidPluginManager.GetInstance ().callShowVideoAd ();
		#endif
	}

	public void isLoadedVideoAd() {
		#if UNITY_ANDROID
		AndroidPluginManager.GetInstance ().callIsLoadedVideoAd ();
		#endif
	}

	public void sendFirebase(string category, string action, string label) {
		#if UNITY_ANDROID
		AndroidPluginManager.GetInstance ().callSendFirebase (category, action, label);
		#endif
	}

	public void showMessageBox(string message) {
		#if UNITY_ANDROID
		AndroidPluginManager.GetInstance().callMessageBox(message);
		#endif
		#if UNITY_IOS
		IOSPluginManager.GetInstance().callMessageBox(message);
		#endif
	}

	public void buyItem(int itemIndex) {
		#if UNITY_ANDROID
		AndroidPluginManager.GetInstance().callBuyItem(itemIndex);
		#endif
	}

	public void showBanner() {
		#if UNITY_IOS
		IOSPluginManager.GetInstance().callShowBanner();
		#endif
	}

	public void hideBanner() {
		#if UNITY_IOS
		IOSPluginManager.GetInstance().callHideBanner();
		#endif
	}

	public void refreshBanner() {
		#if UNITY_IOS
		IOSPluginManager.GetInstance().callRefreshBanner();
		#endif
	}

	public void showInterstitial() {
		#if UNITY_ANDROID
		AndroidPluginManager.GetInstance().callShowInterstitial();
		#endif
		#if UNITY_IOS
		IOSPluginManager.GetInstance().callShowInterstitial();
		#endif
	}

	public void sendEMail() {
		#if UNITY_ANDROID
		AndroidPluginManager.GetInstance().callSendEMail();
		#endif
		#if UNITY_IOS
		IOSPluginManager.GetInstance().callSendEMail();
		#endif
	}

	public void showLogMessage(string message) {
		#if UNITY_ANDROID
		AndroidPluginManager.GetInstance().callShowLogMessage(message);
		#endif
		#if UNITY_IOS
		IOSPluginManager.GetInstance().callShowLogMessage(message);
		#endif
	}

	public void moveReviewPage() {
		#if UNITY_IOS
		IOSPluginManager.GetInstance().callMoveReviewPage();
		#elif UNITY_ANDROID
		moveAndroidReviewPage(GameData.getInstance().PACKAGE_NAME);
		#endif
	}
	
	public void moveAndroidReviewPage(string packageName)
	{
		#if UNITY_ANDROID
		if (!Application.isEditor) {
			AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
			intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_VIEW"));
			AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject> ("parse", "market://details?id=" + packageName);
			intentObject.Call<AndroidJavaObject> ("setData", uriObject);
			
			AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
			currentActivity.Call ("startActivity", intentObject);
		}
		#endif
	}
	
	public void moveIOSPromotionReviewPage() {
		
	}

	public void executeAndroidGame(string packageName) {
		#if UNITY_ANDROID
		AndroidPluginManager.GetInstance().callExecuteGame(packageName);
		#endif
	}

	public void removeAds() {
		#if UNITY_IOS
		IOSPluginManager.GetInstance ().callRemoveAds ();
		#endif
	}

	public void restoreItem() {
		#if UNITY_IOS
		IOSPluginManager.GetInstance ().callRestoreItem();
		#endif
	}

	public void shareImage(string imagePath, string title, string url) {
		#if UNITY_ANDROID
		if (!Application.isEditor) {
			url = "https://play.google.com/store/apps/details?id=" + GameData.getInstance().PACKAGE_NAME;
			AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
			intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
			AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject> ("parse", "file://" + imagePath);
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			intentObject.Call<AndroidJavaObject> ("setType", "text/plain");
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), url);
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), title);
			AndroidJavaObject chooserIntent = intentClass.CallStatic<AndroidJavaObject> ("createChooser", intentObject, string.Empty);
			intentObject.Call<AndroidJavaObject> ("setType", "image/jpeg");
			
			AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
			currentActivity.Call ("startActivity", chooserIntent);
		}
		#elif UNITY_IOS
		IOSPluginManager.GetInstance().callShareImage(imagePath, title, url);
		#endif
	}
}
