using UnityEngine;

namespace PriveLio.Diagnostics {
	public static class Debugger {
		public static void Log(string message) {
			Debug.Log(message);
		}

		public static void LogWarning(string message) {
			Debug.LogWarning(message);
		}

		public static void Assert(bool condition) {
			Assert(condition, "Assertion failed");
		}

		/// <summary>
		/// Only reports: a false condition logs the message as an error and never throws.
		/// </summary>
		public static void Assert(bool condition, string message) {
			if (!condition) {
				Debug.LogError(message);
			}
		}
	}
}
