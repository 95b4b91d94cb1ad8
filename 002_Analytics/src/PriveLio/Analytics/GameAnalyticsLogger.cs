/*
 * Routes analytics to GameAnalytics through a GA.ILogSender, by default GA.LogSender. Every mapped
 * event is either dropped or handled by a converter that issues the SDK command itself and returns
 * a null key. As a result OnLogEvent only runs for unmapped events, and it does no more than check
 * their count. Of the properties, only aid, fbid and dataSet are passed on.
 */
using System;
using System.Collections.Generic;
using PriveLio.Diagnostics;
using GameAnalyticsSDK;

namespace PriveLio.Analytics {
	public class GameAnalyticsLogger : Analog.LogHandler {
		readonly PriveLio.Analytics.GA.ILogSender sender;
		public GameAnalyticsLogger(GA.ILogSender _sender = null) {
			eventMap["session"] = null;
			eventMap["fillrate_v3"] = null;
			eventMap["impression_v3"] = null;
			eventMap["devicetoken"] = null;
			eventMap["stage.begin"] = OnStageBegin;
			eventMap["stage.end"] = OnStageEnd;
			eventMap["UncleBill.Use"] = OnUncleBillResource;
			eventMap["UncleBill.Earn"] = OnUncleBillResource;
			eventMap["UncleBill.Buy"] = OnUncleBillResource;
			eventMap["UncleBill.Buy.GooglePlayStoreAPI"] = OnUncleBillBusiness;
			eventMap["UncleBill.Buy.AppleStoreAPI"] = OnUncleBillBusiness;

			sender = _sender;
			if (sender == null) {
				sender = new GA.LogSender();
			}
		}

		protected override void OnSetProperty(string propertyId, object val) {
			if (propertyId == "aid") {
				sender.NewEvent("SetCustomId", val.ToString());
			} else if (propertyId == "fbid") {
				sender.NewEvent("SetFacebookId", val.ToString());
			} else if (propertyId == "dataSet") {
				sender.NewEvent("SetCustomDimension01", val.ToString());
			}
		}

		protected override void OnLogEvent(string eventName, params object[] ps) {
			Debugger.Assert(ps.Length <= 10, "LogEvent param exceed 10 : " + ps.Length);
		}

		/// <summary>
		/// prm[0] and prm[1] are the two stage-name parts, used as progression levels.
		/// </summary>
		KeyValuePair<string, object[]> OnStageBegin(string name, object[] prm) {
			sender.NewEvent("NewProgressionEvent", GAProgressionStatus.Start, prm[0].ToString(), prm[1].ToString());
			return new KeyValuePair<string, object[]>(null, null);
		}

		/// <summary>
		/// A success value of -1 or 0 logs Fail and 1 logs Complete, with prm[4] as the score. Any
		/// other value fails the assert and keeps Undefined.
		/// </summary>
		KeyValuePair<string, object[]> OnStageEnd(string name, object[] prm) {
			var state = GAProgressionStatus.Undefined;
			int logValue = (int)prm[2];
			if (logValue == -1) {
				state = GAProgressionStatus.Fail;
			} else if (logValue == 0) {
				state = GAProgressionStatus.Fail;
			} else if (logValue == 1) {
				state = GAProgressionStatus.Complete;
			} else {
				Debugger.Assert(false, "Unkown end value : " + logValue);
			}

			sender.NewEvent("NewProgressionEvent", state, prm[0], prm[1], prm[4]);
			return new KeyValuePair<string, object[]>(null, null);
		}

		/// <summary>
		/// Earn is a source, while Use and Buy are sinks. The count prm[1] is the amount in
		/// currency EA, the item prm[0] is the item type, and the where value prm[5] is the item
		/// id.
		/// </summary>
		KeyValuePair<string, object[]> OnUncleBillResource(string name, object[] prm) {
			var state = GAResourceFlowType.Undefined;
			if (name == "UncleBill.Earn") {
				state = GAResourceFlowType.Source;
			} else if (name == "UncleBill.Use" || name == "UncleBill.Buy") {
				state = GAResourceFlowType.Sink;
			} else {
				Debugger.Assert(false, "Unknown event : " + name);
			}
			sender.NewEvent("NewResourceEvent", state, "EA", prm[1], prm[0].ToString(), prm[5].ToString());
			return new KeyValuePair<string, object[]>(null, null);
		}

		KeyValuePair<string, object[]> OnUncleBillBusiness(string name, object[] prm) {
			var itemID = prm[0].ToString();
			var price = prm[1].ToString();
			bool isConsumable = (bool)prm[2];
			// A price such as "$1.99" loses its dollar sign, parses as 1.99 and becomes 199 cents.
			decimal priceValue = decimal.Parse(price.Replace("$", string.Empty), System.Globalization.CultureInfo.InvariantCulture);
			int dollorPenny = (int)(priceValue * 100);
			var itemType = (isConsumable ? "Consumable" : "NonConsumable");
			if (name == "UncleBill.Buy.GooglePlayStoreAPI") {
				// prm[3] and prm[4] pass through as the receipt and signature arguments.
				sender.NewEvent("NewBusinessEventGooglePlay", "USD", dollorPenny, itemType, itemID, "iap", prm[3].ToString(), prm[4].ToString());
			} else if(name == "UncleBill.Buy.AppleStoreAPI") {
				
			} else {
				Debugger.Assert(false, "Unknown event : " + name);
			}
			return new KeyValuePair<string, object[]>(null, null);
		}
	}
}
