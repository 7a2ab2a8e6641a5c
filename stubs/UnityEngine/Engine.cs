// Stand-in for the Unity player's engine loop (namespace StandIn, not a Unity API): the scene's
// objects, the frame (Start, Update, coroutines, LateUpdate, destroys, level loads), the life of a
// MonoBehaviour (Awake, OnEnable, OnDisable, OnDestroy), and the tables a host (the player, a test)
// registers: scenes for Application.LoadLevel, prefabs for Resources.Load.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace StandIn
{
	public static class Engine
	{
		// the fixed time step of a frame
		public static float FixedDeltaTime = 1f / 30f;

		// Application.persistentDataPath
		public static string DataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Torch");

		// scene name -> what builds its objects (Application.LoadLevel)
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

		// resource name -> what builds the prefab or asset (Resources.Load)
		public static readonly Dictionary<string, Func<UnityEngine.Object>> Prefabs = new Dictionary<string, Func<UnityEngine.Object>>();

		// called with the objects a scene or prefab table has just built, before any of them wakes
		public static Action<IList<GameObject>> Built;

		// set by Application.Quit
		public static bool QuitRequested { get; internal set; }

		private static readonly List<GameObject> _objects = new List<GameObject>();
		private static readonly List<KeyValuePair<UnityEngine.Object, float>> _destroyQueue = new List<KeyValuePair<UnityEngine.Object, float>>();
		private static readonly Dictionary<string, UnityEngine.Object> _assets = new Dictionary<string, UnityEngine.Object>();
		private static readonly List<GameObject> _batchLog = new List<GameObject>();
		private static int _batchDepth;
		private static int _assetDepth;
		private static string _pendingLevel;
		private static bool _pendingAdditive;
		internal static string _loadedLevelName = string.Empty;

		public static IEnumerable<GameObject> LiveObjects()
		{
			return _objects.FindAll(go => !go._destroyed);
		}

		// one frame of the Unity player
		public static void Frame()
		{
			Time._frameCount++;
			// Every frame lasts exactly FixedDeltaTime, unlike Unity, where deltaTime follows the
			// real time each frame took.
			Time._deltaTime = FixedDeltaTime;
			Time._time += FixedDeltaTime;
			Input.NextFrame();

			List<GameObject> objects = _objects.FindAll(go => !go._destroyed);
			// what a Start instantiates starts within the same pass, before the Updates, as in Unity
			HashSet<GameObject> seen = new HashSet<GameObject>(objects);
			List<GameObject> batch = objects;
			while (batch.Count > 0) {
				forEachRunning(batch, mb => !mb._started, mb => { mb._started = true; Messages.Callback(mb, "Start"); });
				batch = _objects.FindAll(go => !go._destroyed && seen.Add(go));
				objects.AddRange(batch);
			}
			// No FixedUpdate is ever called, unlike Unity, which calls it ahead of Update.
			forEachRunning(objects, mb => mb._started, mb => Messages.Callback(mb, "Update"));
			Coroutines.StepAll();
			forEachRunning(objects, mb => mb._started, mb => Messages.Callback(mb, "LateUpdate"));

			foreach (KeyValuePair<UnityEngine.Object, float> d in _destroyQueue.ToArray()) {
				if (d.Value <= Time.time) {
					_destroyQueue.Remove(d);
					DestroyNow(d.Key);
				}
			}
			if (_pendingLevel != null) {
				string level = _pendingLevel;
				_pendingLevel = null;
				LoadLevelNow(level, _pendingAdditive);
			}
		}

		private static void forEachRunning(List<GameObject> objects, Predicate<MonoBehaviour> when, Action<MonoBehaviour> call)
		{
			foreach (GameObject go in objects) {
				foreach (Component c in go._components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (!ReferenceEquals(mb, null) && !mb._destroyed && mb._onEnabled && when(mb))
						call(mb);
				}
			}
		}

		// frames for that much game time
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Ceiling(seconds / FixedDeltaTime - 0.0001));
			for (int i = 0; i < frames && !QuitRequested; i++)
				Frame();
		}

		public static void PressKey(KeyCode key)
		{
			Input.Press(key);
		}

		// the finger on the screen at that pixel (null: lifted); Input gives it as a touch from the next frame
		public static void Finger(Vector2? position)
		{
			Input.Finger(position);
		}

		// unloads the scene (all but DontDestroyOnLoad; nothing when additive) and builds the named one from its table
		public static void LoadLevelNow(string name, bool additive = false)
		{
			Action build;
			if (!Scenes.TryGetValue(name, out build)) {
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in _objects.ToArray()) {
				if (!additive && !go._destroyed && ReferenceEquals(go.transform._parent, null) && !go._dontDestroyOnLoad)
					destroyTree(go);
			}
			_loadedLevelName = name;
			buildBatch(() => { build(); return null; });
		}

		internal static void RequestLevel(string name, bool additive = false)
		{
			if (!Scenes.ContainsKey(name)) {
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			_pendingLevel = name;
			_pendingAdditive = additive;
		}

		internal static bool IsLevelPending(string name)
		{
			return _pendingLevel == name;
		}

		// Resources.Load: a prefab from the table, else a data file under Resources/ as a TextAsset
		internal static UnityEngine.Object LoadAsset(string path)
		{
			UnityEngine.Object asset;
			if (_assets.TryGetValue(path, out asset) && asset != null)
				return asset;
			Func<UnityEngine.Object> build;
			if (Prefabs.TryGetValue(path, out build)) {
				_assetDepth++;
				try {
					asset = buildBatch(build);
				}
				finally {
					_assetDepth--;
				}
			}
			else {
				asset = TextAsset.FromResources(path);
			}
			if (asset != null)
				_assets[path] = asset;
			return asset;
		}

		private static UnityEngine.Object buildBatch(Func<UnityEngine.Object> build)
		{
			int start = BeginBatch();
			try {
				UnityEngine.Object result = build();
				if (Built != null)
					Built(_batchLog.GetRange(start, _batchLog.Count - start));
				return result;
			}
			finally {
				EndBatch();
			}
		}

		// everything back to the start: no objects, time 0; the tables stay
		public static void Reset()
		{
			foreach (GameObject go in _objects.ToArray()) {
				if (!go._destroyed && ReferenceEquals(go.transform._parent, null))
					destroyTree(go);
			}
			// what an OnDestroy made while everything went (a singleton asked for again) goes too
			foreach (GameObject go in _objects.ToArray()) {
				if (!go._destroyed && ReferenceEquals(go.transform._parent, null))
					destroyTree(go);
			}
			_objects.Clear();
			_destroyQueue.Clear();
			_assets.Clear();
			_batchLog.Clear();
			_batchDepth = 0;
			_assetDepth = 0;
			_pendingLevel = null;
			_loadedLevelName = string.Empty;
			QuitRequested = false;
			Coroutines.Clear();
			Time._time = 0f;
			Time._deltaTime = 0f;
			Time._frameCount = 0;
			Input.Clear();
		}

		// ---- the engine side of GameObject, Component, Object ----

		internal static void Register(GameObject go)
		{
			if (_assetDepth > 0)
				go._isAsset = true;
			else
				_objects.Add(go);
			if (_batchDepth > 0)
				_batchLog.Add(go);
		}

		// objects made inside a batch (a scene, a prefab, a clone) wake together when it ends
		internal static int BeginBatch()
		{
			_batchDepth++;
			return _batchLog.Count;
		}

		internal static void EndBatch()
		{
			if (--_batchDepth > 0)
				return;
			GameObject[] made = _batchLog.ToArray();
			_batchLog.Clear();
			foreach (GameObject go in made) {
				if (go._isAsset || go._destroyed)
					continue;
				foreach (Component c in go._components.ToArray())
					RefreshComponent(c);
			}
		}

		// brings a behaviour's life in line with its object: Awake once active, OnEnable/OnDisable
		internal static void RefreshComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (ReferenceEquals(mb, null) || mb._destroyed || _batchDepth > 0)
				return;
			GameObject go = mb._gameObject;
			if (go._isAsset || go._destroyed)
				return;
			if (go.activeInHierarchy && !mb._awoken) {
				mb._awoken = true;
				Messages.Callback(mb, "Awake");
			}
			bool run = !mb._destroyed && !go._destroyed && go.activeInHierarchy && mb.enabled;
			if (run && !mb._onEnabled) {
				mb._onEnabled = true;
				Messages.Callback(mb, "OnEnable");
			}
			else if (!run && mb._onEnabled) {
				mb._onEnabled = false;
				Messages.Callback(mb, "OnDisable");
			}
		}

		internal static void RefreshTree(GameObject go)
		{
			if (_batchDepth > 0 || go._isAsset || go._destroyed)
				return;
			foreach (Component c in go._components.ToArray())
				RefreshComponent(c);
			if (!go.activeInHierarchy)
				Coroutines.StopAll(go);
			foreach (Transform child in go.transform._children.ToArray())
				RefreshTree(child.gameObject);
		}

		internal static void QueueDestroy(UnityEngine.Object obj, float at)
		{
			_destroyQueue.Add(new KeyValuePair<UnityEngine.Object, float>(obj, at));
		}

		internal static void DestroyNow(UnityEngine.Object obj)
		{
			if (obj == null)
				return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (!ReferenceEquals(go, null)) {
				if (go._isAsset) {
					Debug.LogError("Destroying assets is not permitted to avoid data loss.");
					return;
				}
				destroyTree(go);
			}
			else if (!ReferenceEquals(c, null)) {
				if (c is Transform) {
					Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
					return;
				}
				MonoBehaviour mb = c as MonoBehaviour;
				if (!ReferenceEquals(mb, null))
					endLife(mb);
				c._destroyed = true;
				c._gameObject._components.Remove(c);
			}
			else {
				obj._destroyed = true;
			}
		}

		private static void destroyTree(GameObject root)
		{
			List<GameObject> tree = new List<GameObject>();
			collect(root, tree);
			foreach (GameObject go in tree) {
				foreach (Component c in go._components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (!ReferenceEquals(mb, null) && mb._onEnabled) {
						mb._onEnabled = false;
						Messages.Callback(mb, "OnDisable");
					}
				}
			}
			foreach (GameObject go in tree) {
				foreach (Component c in go._components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (!ReferenceEquals(mb, null))
						endLife(mb);
					c._destroyed = true;
				}
				Coroutines.StopAll(go);
				go._destroyed = true;
				_objects.Remove(go);
			}
			Transform parent = root.transform._parent;
			if (!ReferenceEquals(parent, null))
				parent._children.Remove(root.transform);
		}

		private static void endLife(MonoBehaviour mb)
		{
			if (mb._destroyed)
				return;
			if (mb._onEnabled) {
				mb._onEnabled = false;
				Messages.Callback(mb, "OnDisable");
			}
			if (mb._awoken)
				Messages.Callback(mb, "OnDestroy");
			mb.StopAllCoroutines();
			mb._destroyed = true;
		}

		private static void collect(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.transform._children)
				collect(child.gameObject, into);
		}
	}
}
