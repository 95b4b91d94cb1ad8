using System;
using System.Collections;
using UnityEngine;

namespace PriveLio {
	/// <summary>
	/// Runs coroutines for code that has no MonoBehaviour of its own, all on one runner made on
	/// first use.
	/// </summary>
	public static class TaskManager {
		class Runner : MonoBehaviour {
		}

		static Runner runner;

		public static void StartCoroutine(IEnumerator routine) {
			if (runner == null) {
				runner = GameObjectExt.CreateTemporaryGameObjectWithComponent<Runner>();
			}
			runner.StartCoroutine(routine);
		}

		/// <summary>
		/// Runs the action once, that many seconds later.
		/// </summary>
		public static void DoSecondsAfter(Action action, float seconds) {
			StartCoroutine(CoDoSecondsAfter(action, seconds));
		}

		static IEnumerator CoDoSecondsAfter(Action action, float seconds) {
			yield return new WaitForSeconds(seconds);
			action();
		}
	}
}
