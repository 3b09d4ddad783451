// Stand-in for Unity Ads (UnityEngine.Advertisements): shows nothing. A video reports that it was
// watched to the end, unless result was set to another answer.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished,
	}

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool _initialized;

		// What the next video reports.
		public static ShowResult result = ShowResult.Finished;

		public static bool isSupported { get { return true; } }

		public static void Initialize(string gameId, bool testMode)
		{
			_initialized = true;
		}

		public static bool isReady()
		{
			return _initialized;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			if(options.resultCallback != null) {
				options.resultCallback(result);
			}
		}
	}
}
