// Stand-in for Unity's ad and analytics services, which are not rebuilt: they print what the
// real service would send or show.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics {
	public static class Analytics {
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			Console.WriteLine("analytics: " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
		}
	}
}

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool IsReady() => true;

		public static void Show() => Console.WriteLine("ad: a video ad played");

		public static class Banner {
			public static bool isLoaded, isShown;

			public static void Load() => Print(isLoaded = true, isShown);

			public static void Show() => Print(isLoaded, isShown = true);

			public static void Hide() => Print(isLoaded, isShown = false);

			static void Print(bool loaded, bool shown) => Console.WriteLine("ad: banner " + (loaded ? "loaded" : "not loaded") + ", " + (shown ? "shown" : "hidden"));
		}
	}
}
