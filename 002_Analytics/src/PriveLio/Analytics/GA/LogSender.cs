/*
 * Maps string commands with positional object arguments onto GameAnalytics SDK calls. In play mode
 * the constructor creates a temporary object that carries the GameAnalytics component and its
 * special-events component. Any unknown command fails an assert.
 */
using GameAnalyticsSDK;
using PriveLio.Diagnostics;

namespace PriveLio.Analytics.GA {
	public class LogSender : ILogSender {
		public LogSender() {
			if (UnityEngine.Application.isPlaying) {
				var ga  = GameObjectExt.CreateTemporaryGameObjectWithComponent<GameAnalytics>();
				ga.gameObject.AddComponent<GameAnalyticsSDK.Events.GA_SpecialEvents>();
			}
		}

		public void NewEvent(string type, params object[] p) {
			switch (type) {
				case "SetCustomId":
					GameAnalytics.SetCustomId(p[0].ToString());
					break;
				case "SetFacebookId":
					GameAnalytics.SetFacebookId(p[0].ToString());
					break;
				case "SetCustomDimension01":
					GameAnalytics.SetCustomDimension01(p[0].ToString());
					break;
				// Three arguments (a status and two progression names) log without a score; four
				// add the score as an int. Any other argument count logs nothing.
				case "NewProgressionEvent":
					if (p.Length == 3) { // 완료안됌
						GameAnalytics.NewProgressionEvent((GAProgressionStatus)(int)p[0], p[1].ToString(), p[2].ToString());
					}else if (p.Length == 4) { // 완료상태
						GameAnalytics.NewProgressionEvent((GAProgressionStatus)(int)p[0], p[1].ToString(), p[2].ToString(), (int)p[3]);
					}
					break;
				case "NewResourceEvent":
					// Arguments in order: flow type, currency, amount as int, item type, item id.
					GameAnalytics.NewResourceEvent((GAResourceFlowType)(int)p[0], p[1].ToString(), (int)p[2], p[3].ToString(), p[4].ToString());
					break;
				case "NewBusinessEventGooglePlay":
					GameAnalytics.NewBusinessEventGooglePlay(p[0].ToString(), (int)p[1], p[2].ToString(), p[3].ToString(), p[4].ToString(), p[5].ToString(), p[6].ToString());
					break;
				default:
					Debugger.Assert(false, "Unknown cmd : " + type);
					break;
			}
		}
	}
}
