// Stand-in for Unity Ads (UnityEngine.Advertisements): a plain ad stand-in. It is ready once
// initialised; showing a video prints it and answers Finished.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isInitialized { get; private set; }

		public static void Initialize(string appId, bool testMode) { isInitialized = true; }

		public static bool IsReady() { return isInitialized; }

		public static void Show(string zoneId, ShowOptions options)
		{
			Console.WriteLine("Ad: Unity video " + zoneId);
			if (options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public enum ShowResult { Failed, Skipped, Finished }
}
