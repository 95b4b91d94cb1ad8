/*
 * Takes one DART query for a URL; DARTLogger sets writeQueue only for session events.
 */
namespace PriveLio.Analytics.DART {
	public interface ILogSender {
		void SendLog(string URL, string param, bool writeQueue);
	}
}
