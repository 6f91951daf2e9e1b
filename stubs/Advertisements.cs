// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad is always ready, and showing one
// prints its placement and reports it watched to the end.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool IsReady() {
			return true;
		}

		public static bool IsReady(string placementId) {
			return true;
		}

		public static void Show(string placementId, ShowOptions options) {
			Console.WriteLine("Ad shown: " + placementId);
			options.resultCallback(ShowResult.Finished);
		}
	}
}
