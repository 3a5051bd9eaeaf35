// Stand-in for the Unity Ads rewarded-video service (UnityEngine.Advertisements): no network and no
// video. Initialize makes it ready; Show answers Finished, or what a test put in answer.
// Written for this project.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		/// <summary>For tests: the result the next videos end with.</summary>
		public static ShowResult answer = ShowResult.Finished;

		public static bool isSupported { get { return true; } }
		public static bool allowPrecache { get; set; }

		public static void Initialize(string appId, bool testMode) { initialized = true; }

		public static bool isReady(string zoneId) { return initialized; }

		public static void Show(string zoneId, ShowOptions options)
		{
			Console.WriteLine("ad: rewarded video shown in " + zoneId);
			options?.resultCallback?.Invoke(answer);
		}
	}
}
