/*
 * Forwards analytics to Crashlytics. The aid property becomes the user identifier and any other
 * property a key/value pair. Each event becomes one log line such as "name :  1=a 2=b", with
 * URL-escaped values.
 */
using PriveLio.Diagnostics;


namespace PriveLio.Analytics {
	public class CrashlyticsLogger : Analog.LogHandler {
		public CrashlyticsLogger() {
		}

		protected override void OnSetProperty(string propertyId, object val) {
			if (propertyId == "aid") {
				Fabric.Crashlytics.Crashlytics.SetUserIdentifier(val.ToString());
			}
			else {
				Fabric.Crashlytics.Crashlytics.SetKeyValue(propertyId, val.ToString());
			}
		}

		protected override void OnLogEvent(string eventName, params object[] ps) {
			string log = eventName + " : ";
			for (int i = 0; i < ps.Length; i++) {
				log += string.Format(" {0}={1}", i + 1, ps[i] == null ? string.Empty : UnityEngine.WWW.EscapeURL(ps[i].ToString()));
			}

			Fabric.Crashlytics.Crashlytics.Log(log);
		}
	}
}
