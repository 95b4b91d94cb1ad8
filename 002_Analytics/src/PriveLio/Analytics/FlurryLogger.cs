/*
 * Forwards analytics to Flurry through FlurryHelper. The aid property sets the user id, and the
 * listed properties are cached. Each event then carries those cached properties beside its values
 * v1, v2 and so on. Events mapped to null are dropped.
 */
using System;
using System.Collections.Generic;
using PriveLio.Diagnostics;
using System.Linq;
using UnityEngine;

namespace PriveLio.Analytics
{
	public class FlurryLogger : Analog.LogHandler {
		/// <summary>
		/// Cached whitelisted properties, copied into every event's parameter set before the
		/// values.
		/// </summary>
		readonly Dictionary<string, string> propDic = new Dictionary<string, string>();
		List<string> propertyWhiteList = new List<string> {
			"first_buy"
			,"iver"
			,"adrev"
			,"fbid"
		};

		public FlurryLogger() {
			eventMap["session"] = null;
			eventMap["fillrate_v3"] = null;
			eventMap["impression_v3"] = null;
			eventMap["devicetoken"] = null;
			eventMap["scene"] = SceneNameFirst;
		}

		protected override void OnSetProperty(string propertyId, object val) {
			if (propertyId == "aid") {
				FlurryHelper.setUserID(val.ToString());
			}else if(propertyWhiteList.Contains(propertyId)){
				propDic[propertyId] = val.ToString();
			}
		}

		protected override void OnLogEvent(string eventName, params object[] ps) {
			Debugger.Assert(ps.Length <= 10, "LogEvent param exceed 10 : " + ps.Length);
			var values = new Dictionary<string, string>();
			foreach (var item in propDic) {
				values[item.Key] = item.Value;
			}
			for (int i = 0; i < ps.Length; i++) {
				values["v" + (i + 1).ToString()] = ps[i].ToString();
			}

			FlurryHelper.logEvent(eventName, values, false);
		}

		/// <summary>
		/// Uses the first value as the event name: scene with values [Lobby, x] is logged as event
		/// Lobby with v1=x.
		/// </summary>
		KeyValuePair<string, object[]> SceneNameFirst(string ename, object[] values) {
			return new KeyValuePair<string, object[]>(values[0].ToString(), values.Skip(1).ToArray());
		}
	}
}
