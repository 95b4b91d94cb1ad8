using UnityEngine;

namespace PriveLio {
	public static class GameObjectExt {
		/// <summary>
		/// Makes a new GameObject holding a new T and returns the T.
		/// </summary>
		public static T CreateTemporaryGameObjectWithComponent<T>() where T : Component {
			return new GameObject(typeof(T).Name).AddComponent<T>();
		}
	}
}
