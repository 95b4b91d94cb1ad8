// Stand-in for the GameAnalytics Unity SDK: each call writes one line to the console.
using System;
using UnityEngine;

namespace GameAnalyticsSDK {
	public enum GAProgressionStatus {
		Undefined,
		Start,
		Complete,
		Fail,
	}

	public enum GAResourceFlowType {
		Undefined,
		Source,
		Sink,
	}

	public class GameAnalytics : MonoBehaviour {
		/// <summary>
		/// Needs no Initialize call, unlike the real SDK, which ignores events sent before
		/// GameAnalytics.Initialize.
		/// </summary>
		static void Write(string call, params object[] values) {
			Console.WriteLine("GameAnalytics " + call + " " + string.Join(" ", values));
		}

		public static void SetCustomId(string customId) {
			Write("SetCustomId", customId);
		}

		public static void SetFacebookId(string facebookId) {
			Write("SetFacebookId", facebookId);
		}

		public static void SetCustomDimension01(string dimension) {
			Write("SetCustomDimension01", dimension);
		}

		public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02) {
			Write("NewProgressionEvent", status, progression01, progression02);
		}

		public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, int score) {
			Write("NewProgressionEvent", status, progression01, progression02, score);
		}

		/// <summary>
		/// amount is an int here; the real SDK takes a float.
		/// </summary>
		public static void NewResourceEvent(GAResourceFlowType flowType, string currency, int amount, string itemType, string itemId) {
			Write("NewResourceEvent", flowType, currency, amount, itemType, itemId);
		}

		public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature) {
			Write("NewBusinessEventGooglePlay", currency, amount, itemType, itemId, cartType, receipt, signature);
		}
	}
}

namespace GameAnalyticsSDK.Events {
	public class GA_SpecialEvents : MonoBehaviour {
	}
}
