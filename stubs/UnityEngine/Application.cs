// Stand-in for UnityEngine.Application: the host sets the platform, reachability and play mode.
namespace UnityEngine {
	public enum RuntimePlatform {
		LinuxPlayer,
		Android,
		IPhonePlayer,
	}

	public enum NetworkReachability {
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork,
	}

	/// <summary>
	/// All three are settable here; in Unity they are read-only.
	/// </summary>
	public static class Application {
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool isPlaying { get; set; } = true;
	}

	public static class Time {
		public static float timeScale = 1;
	}
}
