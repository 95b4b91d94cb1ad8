/*
 * Turns properties and events into DART query strings and hands them to an ILogSender, the DART
 * LogSender when none is given. Properties are renamed to short keys, URL-escaped and kept. Every
 * event then sends all of them along with e=<event> and v1, v2 and so on for its values.
 */
using System.Collections.Generic;
using PriveLio.Diagnostics;
using System.Linq;
using PriveLio.Analytics.DART;
using UnityEngine;

namespace PriveLio.Analytics {
	public class DARTLogger : Analog.LogHandler {
		public const string analyticsLogURL = "http://a.privelio.com/";
		private readonly ILogSender sender;
		private const string FormatVersion = "2";
		// (DART format version)
		Dictionary<string, string> paramDic = new Dictionary<string, string>();
		private string versionPostfix;
		private string versionString;

		public DARTLogger(ILogSender _sender = null) {
			this.SetProperty("f", FormatVersion);
			// Long property ids map to short query keys; the format version was stored directly
			// under f just above.
			propMap["fv"] = SetPropertyName("f");
			propMap["app"] = SetPropertyName("a");
			propMap["store"] = SetPropertyName("s");
			propMap["os"] = SetPropertyName("o");
			propMap["device"] = SetPropertyName("d");
			propMap["itime"] = SetPropertyName("it");
			propMap["iver"] = SetPropertyName("iv");
			propMap["locale"] = SetPropertyName("lc");
			propMap["adrev"] = SetPropertyName("ar");
			propMap["first_buy"] = SetPropertyName("fbts");
			// Both ver and dataSet are rewritten to the single key v by SetVersion.
			propMap["dataSet"] = SetVersion;
			propMap["ver"] = SetVersion;
			// stage.begin is dropped and stage.end becomes clearinfo. The item events merge
			// package and stage, which brings their six values down to five and within the limit
			// asserted in OnLogEvent.
			eventMap["stage.begin"] = null;
			eventMap["stage.end"] = StageEndToClearInfo;
			eventMap["UncleBill.Use"] = MergeParam(3, 4, "_");
			eventMap["UncleBill.Earn"] = MergeParam(3, 4, "_");
			eventMap["UncleBill.Buy"] = MergeParam(3, 4, "_");

			this.sender = _sender;
			if (this.sender == null)
				this.sender = new LogSender();
		}

		protected override void OnSetProperty(string propertyId, object val) {
			string valueString = WWW.EscapeURL(val.ToString());
			paramDic[propertyId] = valueString;
		}

		protected override void OnLogEvent(string eventName, params object[] ps) {
			Debugger.Assert(ps.Length <= 5, "LogEvent param exceed 5 : " + ps.Length);

			string paramString = string.Join("&", paramDic.Select(x => x.Key+"="+x.Value).ToArray());
			string query = "e=" + WWW.EscapeURL(eventName)+ "&" + paramString;

			for (int i = 0; i < ps.Length; i++) {
				query += string.Format("&v{0}={1}", i + 1, ps[i] == null ? string.Empty : UnityEngine.WWW.EscapeURL(ps[i].ToString()));
			}
			// Only session events are kept in the offline queue.
			bool writeQueue = eventName == "session";

			sender.SendLog(analyticsLogURL, query, writeQueue);
		}

		/// <summary>
		/// Stores whichever part arrived and returns v as the version followed by "." and the data
		/// set. For example, ver 1.2 and dataSet b give 1.2.b, and an empty data set leaves just
		/// 1.2. If the data set arrives first, v reads .b until ver is set.
		/// </summary>
		KeyValuePair<string, object> SetVersion(string name, object val) {
			if(name == "ver") {
				this.versionString = val.ToString();
			}
			else if(name == "dataSet") {
				this.versionPostfix = val.ToString();
				if (!string.IsNullOrEmpty(this.versionPostfix)) {
					this.versionPostfix = "."+this.versionPostfix;
				}
				else {
					UnityEngine.Debug.Log("DARTLogger.SetDataPostFix resetting value");
				}
			}

			return new KeyValuePair<string, object>("v", this.versionString + this.versionPostfix);
		}

		KeyValuePair<string, object[]> StageEndToClearInfo(string name, object[] prm) {
			// Expects five params as Profile logs them: two stage-name parts, success, playtime and
			// score. Output order is playtime, score, stage, success.
			var values = new object[4];
			string stageName = prm[0] + "_" + prm[1];
			string playtime = prm[3].ToString();
			string score = prm[4].ToString();
			string success = prm[2].ToString();

			values[0] = playtime;
			values[1] = score;
			values[2] = stageName;
			values[3] = success;

			return new KeyValuePair<string, object[]>("clearinfo", values);
		}
	}
}
