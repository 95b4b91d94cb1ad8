/*
 * Fans analytics properties and events out to registered handlers, at most one per concrete
 * handler type. Each handler derives from the nested LogHandler. Its public SetProperty and
 * LogEvent first look the id up in a per-handler map, which can drop it, rename it or reshape its
 * values. Only then does the subclass's OnSetProperty or OnLogEvent send it on. Properties are
 * also remembered statically, so a handler registered later still receives every property set
 * before it. The item and stage helpers at the end take the current stage path from Profile and
 * route through LogEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriveLio.Analytics {
	public static class Analog {
		/// <summary>
		/// Keyed by the handler's runtime type, which is why RegisterLogHandler refuses a second
		/// instance of the same class.
		/// </summary>
		static Dictionary<Type, LogHandler> loggers = new Dictionary<Type, LogHandler>();
		/// <summary>
		/// Last value set for each property id, replayed into every handler at registration.
		/// </summary>
		static Dictionary<string, object> propertyDic = new Dictionary<string, object>();

		public abstract class LogHandler {
			protected Dictionary<string, Func<string, object[], KeyValuePair<string, object[]>>> eventMap = new Dictionary<string, Func<string, object[], KeyValuePair<string, object[]>>>();
			protected Dictionary<string, Func<string, object, KeyValuePair<string, object>>> propMap = new Dictionary<string, Func<string, object, KeyValuePair<string, object>>>();

			protected LogHandler() {
			}
			/// <summary>
			/// Builds an event converter that joins the values at indexes a and b into index a with
			/// sep, then removes index b. For the item events, [gem, 1, 10, pkg, st, shop] with (3,
			/// 4, "_") gives [gem, 1, 10, pkg_st, shop]. If either part is empty, the two are
			/// joined without sep. The values are copied first, so the caller's array is left as it
			/// was.
			/// </summary>
			protected Func<string, object[], KeyValuePair<string, object[]>> MergeParam(int a, int b, string sep) {
				return (en, prm) => {
					var lprm = new object[prm.Length];
					for (var i = 0; i < prm.Length; i++) {
						lprm[i] = prm[i];
					}

					Diagnostics.Debugger.Assert(a < lprm.Length, a + "th index fail, " + en + ":" + string.Join(" ", lprm.Select(x => x.ToString()).ToArray()));
					Diagnostics.Debugger.Assert(b < lprm.Length, b + "th index fail, " + en + ":" + string.Join(" ", lprm.Select(x => x.ToString()).ToArray()));
					string merge = string.Empty;
					if (string.IsNullOrEmpty(lprm[a].ToString()) || string.IsNullOrEmpty(lprm[b].ToString()))
						merge = lprm[a].ToString() + lprm[b].ToString();
					else
						merge = lprm[a].ToString() + sep + lprm[b].ToString();
					lprm[a] = merge;
					return new KeyValuePair<string, object[]>(en, lprm.Where((object source, int index) => { return index != b; }).ToArray());
				};
			}
			/// <summary>
			/// Builds a property converter that only renames the id; with escapeValue it also
			/// URL-escapes the value as a string.
			/// </summary>
			protected Func<string, object, KeyValuePair<string, object>> SetPropertyName(string newName, bool escapeValue = false) {
				if (escapeValue) {
					return (string name, object val) => {
						return new KeyValuePair<string, object>(newName, UnityEngine.WWW.EscapeURL(val.ToString()));
					};
				}
				return (string name, object val) => {
					return new KeyValuePair<string, object>(newName, val);
				};
			}
			protected abstract void OnSetProperty(string propertyId, object val);
			public void SetProperty(string propertyId, object val) {
				PriveLio.Diagnostics.Debugger.Assert(!string.IsNullOrEmpty(propertyId));
				PriveLio.Diagnostics.Debugger.Assert(val != null, "propertyId:" + propertyId + " is null");

				// A null entry in the map drops the property for this handler, and a converter
				// that returns a null key does the same.
				if (propMap.ContainsKey(propertyId)) {
					if (propMap[propertyId] == null) {
						return;
					}

					var converted = propMap[propertyId](propertyId, val);
					if (converted.Key == null) {
						return;
					}

					propertyId = converted.Key;
					val = converted.Value;
				}

				OnSetProperty(propertyId, val);
			}

			protected abstract void OnLogEvent(string eventId, params object[] values);

			public void LogEvent(string eventId, params object[] values) {
				// Nulls become empty strings in the caller's array itself, so handlers later in
				// the Analog.LogEvent loop receive the replaced values too.
				for (int i = 0; i < values.Length; i++) {
					if (values[i] == null)
						values[i] = string.Empty;
				}
				if (eventMap.ContainsKey(eventId)) {
					if (eventMap[eventId] == null) {
						return;
					}

					var converted = eventMap[eventId](eventId, values);
					if (converted.Key == null) {
						return;
					}

					eventId = converted.Key;
					values = converted.Value;
				}

				OnLogEvent(eventId, values);
			}
		}

		public static bool HasLogHandler(Type handlerType) {
			return loggers.ContainsKey(handlerType);
		}

		public static int LogHandlerCount { get { return loggers.Count; } }
		/// <summary>
		/// 분석 타입 클래스 등록(관련정보 세팅 후 등록 요망)
		/// </summary>
		public static bool RegisterLogHandler(LogHandler impl) {
			if (HasLogHandler(impl.GetType())) {
				Diagnostics.Debugger.LogWarning("already registered class type : " + impl.GetType());
				return false;
			}

			loggers[impl.GetType()] = impl;

			// Replays earlier properties, so a handler registered after SetProperty calls ends up
			// with the same state as one registered before them.
			foreach (var item in propertyDic) {
				impl.SetProperty(item.Key, item.Value);
			}
			return true;
		}

		/// <summary>
		/// 모든 분석기에 속성을 설정한다
		/// </summary>
		public static void SetProperty(string propertyId, object val) {
			propertyDic[propertyId] = val;

			foreach (var item in loggers) {
				item.Value.SetProperty(propertyId, val);
			}
		}

		/// <summary>
		/// 이벤트를 설정한다
		/// </summary>
		public static void LogEvent(string eventId, params object[] values) {
			if (loggers.Count == 0) {
				Diagnostics.Debugger.LogWarning("Analog.LogEvent no LoggerInstance is present : event=" + eventId);
			}
			foreach (var item in loggers) {
				item.Value.LogEvent(eventId, values);
			}
		}
		public static void StartStageEvent(string stage) {
			Profile.OnStartStage(stage);
		}

		public static void EndStageEvent(bool state, int score) {
			Profile.OnEndStage(state ? 1 : 0, score);
		}

		public static void LogItemUse(string item, int count, int total, string where) {
			var sp = Profile.LastStagePath;
			LogEvent("UncleBill.Use", item, count, total, sp.package, sp.stage, where);
		}

		public static void LogItemBuy(string item, int count, int total, string where) {
			var sp = Profile.LastStagePath;
			Profile.OnPurchaseItem(item);
			LogEvent("UncleBill.Buy", item, count, total, sp.package, sp.stage, where);
		}

		public static void LogItemEarn(string item, int count, int total, string where) {
			var sp = Profile.LastStagePath;
			LogEvent("UncleBill.Earn", item, count, total, sp.package, sp.stage, where);
		}
	}
}
