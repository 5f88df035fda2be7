/*
 * Lazily created singleton that forwards purchase, ad banner, review, mail, message and share
 * calls to native functions linked into the app binary. Each public call method is a direct
 * pass-through with no platform check, so it only works where those native symbols exist.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class IOSPluginManager : MonoBehaviour {

	/// <summary>
	/// Set only by GetInstance, not by Awake, so a component added some other way is not returned.
	/// Because a destroyed Unity object compares equal to null, a destroyed instance is replaced by
	/// a new one on the next call.
	/// </summary>
	private static IOSPluginManager _instance;

	public static string strLog = string.Empty;
	
	public static IOSPluginManager GetInstance()
	{
		if (_instance == null)
		{
			// The new GameObject is created at runtime and never marked to persist, so it is
			// destroyed on a scene load and recreated on demand.
			_instance = new GameObject( "IOSPluginManager" ).AddComponent<IOSPluginManager>();
		}
		return _instance;
	}

	/// <summary>
	/// "__Internal" makes these functions resolve against code statically linked into the same
	/// binary, as in an iOS build.
	/// </summary>
	[DllImport ("__Internal")] 
	private static extern void IOSPluginShowMessageBox(string message);

	[DllImport ("__Internal")] 
	private static extern void IOSPluginBuyItem(int itemIndex);

	[DllImport ("__Internal")] 
	private static extern void IOSPluginRemoveAds();

	[DllImport ("__Internal")] 
	private static extern void IOSPluginRestoreItem();

	[DllImport ("__Internal")] 
	private static extern void IOSPluginShowInterstitial();

	[DllImport ("__Internal")] 
	private static extern void IOSPluginSendEMail();

	[DllImport ("__Internal")] 
	private static extern void IOSPluginShowLogMessage(string message);

	[DllImport ("__Internal")] 
	private static extern void IOSPluginMoveReviewPage();

	[DllImport ("__Internal")] 
	private static extern void IOSPluginMovePromotionReviewPage();

	[DllImport ("__Internal")] 
	private static extern void IOSPluginShowBanner();

	[DllImport ("__Internal")] 
	private static extern void IOSPluginHideBanner();

	[DllImport ("__Internal")] 
	private static extern void IOSPluginRefreshBanner();

	[DllImport ("__Internal")] 
	private static extern void IOSPluginRemoveBanner();

	[DllImport ("__Internal")] 
	private static extern void IOSPluginShareImage(string imagePath, string title, string url);

	public void callMessageBox(string message) {
		IOSPluginShowMessageBox(message);	
	}

	public void callBuyItem(int itemIndex) {
		IOSPluginBuyItem (itemIndex);
	}

	public void callRemoveAds() {
		IOSPluginRemoveAds ();
	}

	public void callRestoreItem() {
		IOSPluginRestoreItem ();
	}

	public void callShowInterstitial() {
		IOSPluginShowInterstitial ();
	}

	public void callSendEMail() {
		IOSPluginSendEMail ();
	}

	public void callShowLogMessage(string message) {
		IOSPluginShowLogMessage (message);
	}

	public void callMoveReviewPage() {
		IOSPluginMoveReviewPage ();
	}

	public void callMovePromotionReviewPage() {
		IOSPluginMovePromotionReviewPage ();
	}

	public void callShowBanner() {
		IOSPluginShowBanner ();
	}

	public void callHideBanner() {
		IOSPluginHideBanner ();
	}

	public void callRefreshBanner() {
		IOSPluginRefreshBanner ();
	}

	public void callRemoveBanner() {
		IOSPluginRemoveBanner ();
	}

	/// <summary>
	/// The image path, title and URL are passed through unchanged. The log line marks that the
	/// native share was requested, not that it succeeded.
	/// </summary>
	public void callShareImage(string imagePath, string title, string url) {
		Debug.Log ("SHARE IMAGE CALL IOS");
		IOSPluginShareImage (imagePath, title, url);
	}
}
