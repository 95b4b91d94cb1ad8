/*
 * Holds one process-wide FacebookContext in a static field.
 */
namespace PriveLio {
	public static class Context {
		public static FacebookContext Facebook;
	}
}
