// Stands in for the engine's ad service, which is not rebuilt: it starts at once and shows an ad as a line on standard output.
using System;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool isInitialized;

		public static void Initialize(string gameId, bool testMode) {
			isInitialized = true;
			Console.WriteLine("ads start " + gameId);
		}

		public static bool IsReady() { return isInitialized; }

		public static void Show(string zoneId) { Console.WriteLine("ad " + zoneId); }
	}
}
