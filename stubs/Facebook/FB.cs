// Stand-in for the Facebook SDK (Facebook.Unity: FB, IResult), a sign-in service: written from the game's
// calls. Init calls back at once; the deferred app link comes back empty.
using System;

namespace Facebook.Unity
{
	public interface IResult
	{
		string RawResult { get; }
	}

	internal class EmptyResult : IResult
	{
		public string RawResult { get { return ""; } }
	}

	public static class FB
	{
		/// <summary>
		/// onHideUnity is never called here, unlike the SDK.
		/// </summary>
		public static void Init(Action onInitComplete, Action<bool> onHideUnity, string authResponse)
		{
			if (onInitComplete != null) onInitComplete();
		}

		public static class Mobile
		{
			public static void FetchDeferredAppLinkData(Action<IResult> callback)
			{
				if (callback != null) callback(new EmptyResult());
			}
		}
	}
}
