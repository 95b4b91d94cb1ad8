// Stand-in for the engine's frame loop: runs coroutines. EngineHost.Step is the host's call, not a
// Unity API.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class WaitForEndOfFrame {
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class EngineHost {
		class Routine {
			public IEnumerator body;
			public float resumeAt;
		}

		static readonly List<Routine> routines = new List<Routine>();
		static float now;

		/// <summary>
		/// Runs the routine up to its first yield at once.
		/// </summary>
		internal static void Start(IEnumerator body) {
			Resume(new Routine { body = body });
		}

		/// <summary>
		/// Steps one frame of the given seconds and resumes every routine whose wait is over.
		/// </summary>
		public static void Step(float seconds) {
			now += seconds;
			foreach (var routine in routines.ToArray()) {
				var www = routine.body.Current as WWW;
				if ((www != null && www.isDone) || (www == null && now >= routine.resumeAt)) {
					routines.Remove(routine);
					Resume(routine);
				}
			}
		}

		static void Resume(Routine routine) {
			if (!routine.body.MoveNext()) {
				return;
			}
			var wait = routine.body.Current as WaitForSeconds;
			routine.resumeAt = wait != null ? now + wait.seconds : now;
			routines.Add(routine);
		}
	}
}
