// Stand-in for the Facebook Unity SDK: each call writes one line to the console; Init completes
// at the next frame.
using System;
using System.Collections;
using UnityEngine;

public static class FB {
	public static void Init(Action onInitComplete, Action<bool> onHideUnity) {
		Console.WriteLine("Facebook Init");
		EngineHost.Start(CompleteInit(onInitComplete));
	}

	static IEnumerator CompleteInit(Action onInitComplete) {
		yield return null;
		onInitComplete();
	}

	public static void ActivateApp() {
		Console.WriteLine("Facebook ActivateApp");
	}
}
