// Stand-in for the IGAWorks analytics plug-in (IgaworksUnityAOS), an analytics service: written from the
// game's calls; it accepts each call and logs it.
using UnityEngine;

namespace IgaworksUnityAOS
{
	public static class IgaworksUnityPluginAOS
	{
		public static void InitPlugin() { Debug.Log("IGAWorks stand-in: InitPlugin"); }

		public static class Common
		{
			public static void startSession() { Debug.Log("IGAWorks stand-in: startSession"); }
			public static void endSession() { Debug.Log("IGAWorks stand-in: endSession"); }
			public static void setReferralUrlForFacebook(string url) { Debug.Log("IGAWorks stand-in: referral " + url); }
		}
	}
}
