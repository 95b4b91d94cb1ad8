/*
 * Sends DART query strings as HTTP GETs from coroutines, and only on Android and iPhone players.
 * When the device is offline, sends that ask for queueing are appended to a '|'-separated queue in
 * PlayerPrefs. A coroutine started by the constructor checks that queue every 1.5 seconds while
 * online. It removes the first entry and sends it again with queueing on, so if the device is
 * offline again at that moment the entry is stored once more.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PriveLio.Diagnostics;
using UnityEngine;

namespace PriveLio.Analytics.DART {
	public class LogSender : ILogSender {
		public LogSender() {
			TaskManager.StartCoroutine(CoSendLogQueue());
		}

		public void SendLog(string URL, string param, bool writeQueue) {
			TaskManager.StartCoroutine(CoSendLog(URL, param, writeQueue));
		}

		IEnumerator CoSendLog(string URL, string param, bool writeQueue) {
			yield return new WaitForEndOfFrame();

			Debugger.Log("DART REAL URL:" + URL + " param:" + param + " writeQueue:" + writeQueue);
			if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) {
				yield break;
			}
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				if (writeQueue) {
					string logQueue = PlayerPrefs.GetString("DWATTLogQueue");

					if (logQueue != null) {
						if (logQueue != string.Empty) {
							// A leading '|' is stripped so the split does not count an empty first
							// entry.
							if (logQueue[0] == '|') {
								logQueue = logQueue.Remove(0, 1);
							}
						}
					}
					string[] queue = logQueue.Split('|'); //큐가이미 100개를 가지고 있는 경우 큐 로그 입력을 생략한다.

					// Each stored entry ends in '|', so n entries split into n+1 parts; appending
					// therefore stops once 99 entries are stored.
					if (queue.Length < 100) {
						PlayerPrefs.SetString("DWATTLogQueue", logQueue + param + "|");
						PlayerPrefs.Save();
					}
				}
				yield break;
			}

			var wwwLog = new WWW(URL + "log.xlg" + "?" + param);
			yield return wwwLog;

			Debugger.Assert(string.IsNullOrEmpty(wwwLog.error), "DWATTHelper.SendLog fail : " + wwwLog.error + "\n" + URL + "log.xlg" + "?" + param);
		}

		IEnumerator CoSendLogQueue() {
			while (true) {
				if (Application.internetReachability != NetworkReachability.NotReachable) {
					string log = PopLogQueue();
					if (log != null) {
						if (log != string.Empty) {
							// Removed before the send starts, so the next poll picks up the
							// following entry.
							DeleteLogQueue(log);

							TaskManager.StartCoroutine(CoSendLog(DARTLogger.analyticsLogURL, log, true));
						}
					}
				}

				yield return new WaitForSeconds(1.5f);
			}
		}

		string PopLogQueue() {
			var queueString = PlayerPrefs.GetString("DWATTLogQueue");

			if (queueString.Length > 0) {
				Debugger.Log("DWATTLogQueue:" + queueString);
			}

			if (queueString != string.Empty) {
				var queue = queueString.Split('|');

				// The text before the first '|' is the oldest entry.
				return queue[0];
			}

			return null;
		}

		void DeleteLogQueue(string log) {
			string queue = PlayerPrefs.GetString("DWATTLogQueue");

			if (queue != string.Empty) {
				// Removes the first copy of the entry only; a like entry is another log.
				string replace = queue.Remove(queue.IndexOf(log + "|"), log.Length + 1);
				PlayerPrefs.SetString("DWATTLogQueue", replace);
			}
		}
	}
}
