/*
 * Forwards analytics to Firebase Analytics with dots in ids replaced by underscores, so stage.end
 * is logged as stage_end. The aid property sets the user id, only the listed properties become
 * user properties, and all others are ignored. Events mapped to null are dropped; the rest send
 * their values as parameters v1, v2 and so on.
 */
using System;
using System.Collections.Generic;
using PriveLio.Diagnostics;
using Firebase.Analytics;
using System.Linq;

namespace PriveLio.Analytics {
	public class FirebaseLogger : Analog.LogHandler {
		List<string> propertyWhiteList = new List<string> {
			"first_buy"
			,"iver"
			,"itime"
			,"adrev"
			,"fbid"
		};
		public FirebaseLogger() {
			eventMap["session"] = null;
			eventMap["fillrate_v3"] = null;
			eventMap["impression_v3"] = null;
			eventMap["devicetoken"] = null;
			eventMap["stage.begin"] = null;
		}

		protected override void OnSetProperty(string propertyId, object val) {
			propertyId = propertyId.Replace(".", "_");
			if (propertyId == "aid") {
				FirebaseAnalytics.SetUserId(val.ToString());
			}else if(propertyWhiteList.Contains(propertyId)) {
				FirebaseAnalytics.SetUserProperty(propertyId, val.ToString());
			}
		}

		protected override void OnLogEvent(string eventName, params object[] ps) {
			Debugger.Assert(ps.Length <= 25, "LogEvent param exceed 25 : " + ps.Length);

			eventName = eventName.Replace(".", "_");
			var values = new Parameter[ps.Length];
			for (int i = 0; i < ps.Length; i++) {
				values[i] = new Parameter("v"+(i+1).ToString(), ps[i].ToString());
			}

			FirebaseAnalytics.LogEvent(eventName, values);
		}
	}
}
