// Stand-in for UnityEngine's GameObject, Component and MonoBehaviour.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine {
	public class GameObject {
		public GameObject(string name) {
		}

		/// <summary>
		/// Makes the component on this object and calls its Awake, as the engine does.
		/// </summary>
		public T AddComponent<T>() where T : Component {
			var component = (T)Activator.CreateInstance(typeof(T), true);
			component.gameObject = this;
			var awake = typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (awake != null) {
				awake.Invoke(component, null);
			}
			return component;
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine(IEnumerator routine) {
			EngineHost.Start(routine);
		}
	}
}
