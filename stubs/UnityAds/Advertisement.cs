// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: written from the game's calls.
// It initialises and an ad is always ready.
namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public static class Advertisement
	{
		public static void Initialize(string gameId)
		{
			Debug.Log("Unity Ads stand-in: initialised " + gameId);
		}
		public static bool IsReady() { return true; }
	}
}
