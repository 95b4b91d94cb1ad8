/*
 * type names a GameAnalytics call, such as NewProgressionEvent, and p holds its arguments.
 */
namespace PriveLio.Analytics.GA {
	public interface ILogSender {
		void NewEvent(string type, params object[] p);
	}
}
