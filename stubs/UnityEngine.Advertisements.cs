// Stand-in for the Unity Ads service: no network and no ad screen. Any placement is ready once
// it is initialised with a game id; a shown ad plays at once and reports the viewer's result.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static void Initialize(string gameId, bool testMode)
		{
			Advertisement.gameId = gameId;
			Debug.Log("Unity Ads initialised: " + gameId);
		}

		/// <summary>Null asks for the default placement.</summary>
		public static bool IsReady(string placementId) => !string.IsNullOrEmpty(Advertisement.gameId);

		public static void Show(string placementId, ShowOptions options = null)
		{
			Advertisement.isShowing = true;
			ShowResult result = Advertisement.skipNext ? ShowResult.Skipped : ShowResult.Finished;
			Debug.Log("Unity Ads shows " + (placementId ?? "default placement") + ": " + result);
			Advertisement.skipNext = false;
			Advertisement.isShowing = false;
			options?.resultCallback?.Invoke(result);
		}

		public static bool isShowing;

		/// <summary>Set by the host: the viewer skips the next ad.</summary>
		public static bool skipNext;

		private static string gameId;
	}
}
