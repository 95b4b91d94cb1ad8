// Stand-in for the Flurry Unity SDK's helper: each call writes one line to the console.
using System;
using System.Collections.Generic;
using System.Linq;

public static class FlurryHelper {
	public static void setUserID(string userId) {
		Console.WriteLine("Flurry setUserID " + userId);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool timed) {
		Console.WriteLine("Flurry logEvent " + eventName + string.Concat(parameters.Select(p => " " + p.Key + "=" + p.Value)) + " timed=" + timed);
	}
}
