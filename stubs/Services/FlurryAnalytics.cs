// Stand-in for Prime31's Flurry analytics plugin: prints each call.
using System.Collections.Generic;

namespace Prime31
{
	public static class FlurryAnalytics
	{
		/// <summary>
		/// Only prints; no session starts.
		/// </summary>
		public static void startSession(string apiKey, bool enableCrashReporting)
		{
			ServiceLog.Print("FlurryAnalytics.startSession", apiKey, enableCrashReporting);
		}

		public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
		{
			ServiceLog.Print("FlurryAnalytics.logEvent", eventName, parameters, isTimed);
		}
	}
}
