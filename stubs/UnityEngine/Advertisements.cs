// Stand-in for the Unity engine's ads (UnityEngine.Advertisements, Unity Ads): supported unless the
// host says otherwise, ready once initialized, and a shown ad ends with the outcome the host set.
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
		/// <summary>
		/// Called with the outcome once the ad is over.
		/// </summary>
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>
		/// Host setting: whether this device supports ads (true unless set otherwise).
		/// </summary>
		public static bool Supported = true;

		/// <summary>
		/// Host setting: how the next shown ads end (Finished unless set otherwise).
		/// </summary>
		public static ShowResult NextResult = ShowResult.Finished;

		/// <summary>
		/// For the host: how many ads have been shown.
		/// </summary>
		public static int ShownCount;

		private static bool Initialized;

		public static bool isSupported
		{
			get { return Supported; }
		}

		public static void Initialize(string appId, bool testMode)
		{
			if (Supported)
			{
				Initialized = true;
			}
		}

		public static bool IsReady(string placementId)
		{
			return Supported && Initialized;
		}

		/// <summary>
		/// Shows an ad at once; one that is not ready fails.
		/// </summary>
		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult Result = ShowResult.Failed;

			if (IsReady(placementId))
			{
				ShownCount++;
				Result = NextResult;
			}

			if (options != null && options.resultCallback != null)
			{
				options.resultCallback(Result);
			}
		}

		/// <summary>
		/// For the host: back to not initialized and the default settings.
		/// </summary>
		public static void Reset()
		{
			Supported = true;
			NextResult = ShowResult.Finished;
			ShownCount = 0;
			Initialized = false;
		}
	}
}
