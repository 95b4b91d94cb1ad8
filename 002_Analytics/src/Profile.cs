using System;
using PriveLio.Analytics;
using UnityEngine;

/// <summary>
/// The player's stage in play and first purchase; logs "stage.begin" and "stage.end" to Analog.
/// </summary>
public static class Profile {
	public class StagePath {
		public string package = string.Empty;
		public string stage = string.Empty;
	}

	static StagePath lastStagePath = new StagePath();
	static DateTime stageStartTime;

	public static StagePath LastStagePath {
		get { return lastStagePath; }
	}

	/// <summary>
	/// stage is "package/stage", split at the first '/'; without one the package is empty.
	/// </summary>
	public static void OnStartStage(string stage) {
		int split = stage.IndexOf('/');
		lastStagePath = new StagePath();
		if (split >= 0) {
			lastStagePath.package = stage.Substring(0, split);
		}
		lastStagePath.stage = stage.Substring(split + 1);
		stageStartTime = DateTime.UtcNow;
		Analog.LogEvent("stage.begin", lastStagePath.package, lastStagePath.stage);
	}

	/// <summary>
	/// Logs package, stage, result, playtime in whole seconds and score.
	/// </summary>
	public static void OnEndStage(int result, int score) {
		int playtime = (int)(DateTime.UtcNow - stageStartTime).TotalSeconds;
		Analog.LogEvent("stage.end", lastStagePath.package, lastStagePath.stage, result, playtime, score);
	}

	/// <summary>
	/// The first purchase ever sets "first_buy" to the Unix time in seconds; later ones leave it.
	/// </summary>
	public static void OnPurchaseItem(string item) {
		if (PlayerPrefs.GetString("first_buy") != string.Empty) {
			return;
		}
		string firstBuy = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
		PlayerPrefs.SetString("first_buy", firstBuy);
		PlayerPrefs.Save();
		Analog.SetProperty("first_buy", firstBuy);
	}
}
