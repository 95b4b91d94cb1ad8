// Stand-in for the Fabric Crashlytics Unity SDK: each call writes one line to the console.
using System;

namespace Fabric.Crashlytics {
	public static class Crashlytics {
		public static void SetUserIdentifier(string identifier) {
			Console.WriteLine("Crashlytics SetUserIdentifier " + identifier);
		}

		public static void SetKeyValue(string key, string value) {
			Console.WriteLine("Crashlytics SetKeyValue " + key + "=" + value);
		}

		public static void Log(string message) {
			Console.WriteLine("Crashlytics Log " + message);
		}
	}
}
