// Stand-in for the Unity engine (UnityEngine.Component, Behaviour, MonoBehaviour): the parts of a
// GameObject; MonoBehaviour gets Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy called
// by reflection from the frame loop (StandIn.Engine), and runs coroutines.
using System;
using System.Collections;
using StandIn;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject
		{
			get { return _gameObject; }
		}

		public Transform transform
		{
			get { return _gameObject.transform; }
		}

		public override string name
		{
			get { return _gameObject.name; }
			set { _gameObject.name = value; }
		}

		// the Renderer on the object (Unity 4's shortcut)
		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		// the Animation on the object (Unity 4's shortcut)
		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		// the Collider on the object (Unity 4's shortcut)
		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public string tag
		{
			get { return _gameObject.tag; }
			set { _gameObject.tag = value; }
		}

		public bool CompareTag(string tag)
		{
			return _gameObject.CompareTag(tag);
		}

		public Component GetComponent(Type type)
		{
			return _gameObject.GetComponent(type);
		}

		public T GetComponent<T>()
		{
			return _gameObject.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return _gameObject.GetComponent(type);
		}

		public Component[] GetComponents(Type type)
		{
			return _gameObject.GetComponents(type);
		}

		public T[] GetComponents<T>()
		{
			return _gameObject.GetComponents<T>();
		}

		public Component GetComponentInChildren(Type type)
		{
			return _gameObject.GetComponentInChildren(type);
		}

		public T GetComponentInChildren<T>()
		{
			return _gameObject.GetComponentInChildren<T>();
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			return _gameObject.GetComponentsInChildren(type, includeInactive);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return _gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName)
		{
			_gameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			_gameObject.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			_gameObject.SendMessage(methodName, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			_gameObject.SendMessage(methodName, value, options);
		}

		public void BroadcastMessage(string methodName)
		{
			_gameObject.BroadcastMessage(methodName);
		}

		public void BroadcastMessage(string methodName, object parameter)
		{
			_gameObject.BroadcastMessage(methodName, parameter);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			_gameObject.BroadcastMessage(methodName, options);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			_gameObject.BroadcastMessage(methodName, parameter, options);
		}
	}

	public class Behaviour : Component
	{
		private bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set {
				if (_enabled == value)
					return;
				_enabled = value;
				Engine.RefreshComponent(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// where Unity is in this behaviour's life
		internal bool _awoken;
		internal bool _onEnabled;
		internal bool _started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Coroutines.Start(this, routine, null);
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine)
		{
			return StartCoroutine(routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Messages.Call(this, methodName, value) as IEnumerator;
			if (routine == null) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Coroutines.Start(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Coroutines.Stop(this, c => c._methodName == methodName);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Coroutines.Stop(this, c => c._routine == routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			Coroutines.Stop(this, c => c == routine);
		}

		public void StopAllCoroutines()
		{
			Coroutines.Stop(this, c => true);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
