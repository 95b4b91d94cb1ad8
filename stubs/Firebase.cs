// Stand-in for the Firebase Analytics Unity SDK: each call writes one line to the console.
using System;
using System.Linq;

namespace Firebase.Analytics {
	public class Parameter {
		readonly string text;

		public Parameter(string name, string value) {
			text = name + "=" + value;
		}

		public override string ToString() {
			return text;
		}
	}

	public static class FirebaseAnalytics {
		public static void SetUserId(string userId) {
			Console.WriteLine("Firebase SetUserId " + userId);
		}

		public static void SetUserProperty(string name, string property) {
			Console.WriteLine("Firebase SetUserProperty " + name + "=" + property);
		}

		/// <summary>
		/// Accepts any name, unlike the real SDK, which rejects names outside letters, digits and
		/// underscores.
		/// </summary>
		public static void LogEvent(string name, params Parameter[] parameters) {
			Console.WriteLine("Firebase LogEvent " + name + string.Concat(parameters.Select(p => " " + p)));
		}
	}
}
