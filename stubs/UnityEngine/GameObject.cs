// Stand-in for the Unity engine (UnityEngine.GameObject): holds components and children,
// active flags with OnEnable/OnDisable, GetComponent*, SendMessage/BroadcastMessage by reflection.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _isAsset;
		internal bool _dontDestroyOnLoad;
		private Transform _transform;

		/// <summary>
		/// A plain field with no range check in this stub, unlike Unity, which rejects a layer
		/// outside 0 to 31 with a logged error and keeps the old one.
		/// </summary>
		public int layer;
		/// <summary>
		/// A plain field that keeps any string in this stub, unlike Unity, where setting a tag that
		/// is not defined in the tag manager raises an error.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			Engine.Register(this);
			_transform = (Transform)AddComponent(typeof(Transform));
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get {
				for (Transform t = _transform; !ReferenceEquals(t, null); t = t._parent) {
					if (!t.gameObject._activeSelf)
						return false;
				}
				return true;
			}
		}

		// Unity 3 name: reads whether the object is live in the scene, writes its own flag
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value)
				return;
			_activeSelf = value;
			Engine.RefreshTree(this);
		}

		public void SetActiveRecursively(bool state)
		{
			setActiveFlags(this, state);
			Engine.RefreshTree(this);
		}

		private static void setActiveFlags(GameObject go, bool state)
		{
			go._activeSelf = state;
			foreach (Transform child in go._transform._children.ToArray())
				setActiveFlags(child.gameObject, state);
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c._gameObject = this;
			_components.Add(c);
			if (c is Transform)
				return c;
			Engine.RefreshComponent(c);
			return c;
		}

		// by class name, as Unity 4 allows: a type of the game or of the stand-ins
		public Component AddComponent(string className)
		{
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
				Type t = assembly.GetType(className) ?? assembly.GetType("UnityEngine." + className);
				if (t != null && typeof(Component).IsAssignableFrom(t))
					return AddComponent(t);
			}
			Debug.LogError("AddComponent: the class named " + className + " could not be found.");
			return null;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in _components) {
				if (type.IsInstanceOfType(c))
					return c;
			}
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in _components) {
				if (c.GetType().Name == type)
					return c;
			}
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			return _components.FindAll(c => type.IsInstanceOfType(c)).ToArray();
		}

		public T[] GetComponents<T>()
		{
			return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c);
		}

		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy)
				return null;
			Component c = GetComponent(type);
			if (!ReferenceEquals(c, null))
				return c;
			foreach (Transform child in _transform._children) {
				c = child.gameObject.GetComponentInChildren(type);
				if (!ReferenceEquals(c, null))
					return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T));
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> found = new List<Component>();
			collectInChildren(type, includeInactive, found);
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
		}

		private void collectInChildren(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			found.AddRange(GetComponents(type));
			foreach (Transform child in _transform._children)
				child.gameObject.collectInChildren(type, includeInactive, found);
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName)
		{
			BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object parameter)
		{
			BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			BroadcastMessage(methodName, null, options);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (!broadcast(methodName, parameter) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		private bool broadcast(string methodName, object parameter)
		{
			bool received = Messages.Send(this, methodName, parameter);
			foreach (Transform child in _transform._children.ToArray())
				received |= child.gameObject.broadcast(methodName, parameter);
			return received;
		}

		// the active objects in the scene with that tag
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined just gives an empty array in this stub, unlike Unity,
			// which throws.
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.LiveObjects()) {
				if (go.activeInHierarchy && go.tag == tag)
					found.Add(go);
			}
			return found.ToArray();
		}

		// an active object in the scene by name, or by path "parent/child"
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.LiveObjects()) {
				if (go.activeInHierarchy && Transform.MatchesPath(go.transform, name))
					return go;
			}
			return null;
		}
	}
}
