// Stand-in for the Unity engine's runtime services (UnityEngine.Application, SystemInfo, SystemLanguage,
// Time, Input with its touches, KeyCode, Debug, Resources) and plain asset and component types that hold their values and
// draw nothing (TextAsset, Material with its texture offsets, colours and numbers, Camera).
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using StandIn;

namespace UnityEngine
{
	public sealed class Application
	{
		private Application()
		{
		}

		// the player's data folder (--data)
		public static string persistentDataPath
		{
			get { return Engine.DataPath; }
		}

		// the machine's language, from its culture
		public static SystemLanguage systemLanguage
		{
			get {
				CultureInfo culture = CultureInfo.CurrentUICulture;
				while (!culture.IsNeutralCulture && !Equals(culture, CultureInfo.InvariantCulture))
					culture = culture.Parent;
				string language = culture.EnglishName.Split(' ')[0];
				SystemLanguage result;
				if (Equals(culture, CultureInfo.InvariantCulture) || !Enum.TryParse(language, out result))
					return SystemLanguage.Unknown;
				return result;
			}
		}

		// the frame rate the game asks for (-1: the platform's own); the player's frame loop keeps its fixed step
		public static int targetFrameRate = -1;

		public static string loadedLevelName
		{
			get { return Engine._loadedLevelName; }
		}

		// loads at the end of the frame, from the host's scene table
		public static void LoadLevel(string name)
		{
			Engine.RequestLevel(name);
		}

		// loads at the end of the frame, as LoadLevel; done once loaded
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.RequestLevel(name);
			return new AsyncOperation(name);
		}

		// loads at the end of the frame without unloading the scene that is there; done once loaded
		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			Engine.RequestLevel(name, true);
			return new AsyncOperation(name);
		}

		// the phone's browser opens the page: printed
		public static void OpenURL(string url)
		{
			Console.WriteLine("[OpenURL] " + url);
		}

		public static void Quit()
		{
			Engine.QuitRequested = true;
		}
	}

	// the device: the machine it runs on
	public sealed class SystemInfo
	{
		private SystemInfo()
		{
		}

		public static string deviceModel
		{
			get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; }
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		private readonly string _level;

		internal AsyncOperation(string level)
		{
			_level = level;
		}

		public bool isDone
		{
			get { return !Engine.IsLevelPending(_level); }
		}

		public float progress
		{
			get { return isDone ? 1f : 0f; }
		}

		internal override bool keepWaiting
		{
			get { return !isDone; }
		}
	}

	public enum SystemLanguage
	{
		Afrikaans = 0,
		Arabic = 1,
		Basque = 2,
		Belarusian = 3,
		Bulgarian = 4,
		Catalan = 5,
		Chinese = 6,
		Czech = 7,
		Danish = 8,
		Dutch = 9,
		English = 10,
		Estonian = 11,
		Faroese = 12,
		Finnish = 13,
		French = 14,
		German = 15,
		Greek = 16,
		Hebrew = 17,
		Hungarian = 18,
		Icelandic = 19,
		Indonesian = 20,
		Italian = 21,
		Japanese = 22,
		Korean = 23,
		Latvian = 24,
		Lithuanian = 25,
		Norwegian = 26,
		Polish = 27,
		Portuguese = 28,
		Romanian = 29,
		Russian = 30,
		SerboCroatian = 31,
		Slovak = 32,
		Slovenian = 33,
		Spanish = 34,
		Swedish = 35,
		Thai = 36,
		Turkish = 37,
		Ukrainian = 38,
		Vietnamese = 39,
		Unknown = 40
	}

	// moved by the frame loop, one fixed step a frame
	public sealed class Time
	{
		internal static float _time;
		internal static float _deltaTime;
		internal static int _frameCount;
		private static readonly Stopwatch _clock = Stopwatch.StartNew();

		private Time()
		{
		}

		public static float time
		{
			get { return _time; }
		}

		public static float deltaTime
		{
			get { return _deltaTime; }
		}

		public static int frameCount
		{
			get { return _frameCount; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)_clock.Elapsed.TotalSeconds; }
		}
	}

	// fed by the host: a key pressed is down for the next frame, up the one after
	public sealed class Input
	{
		private static readonly System.Collections.Generic.HashSet<KeyCode> _pressed = new System.Collections.Generic.HashSet<KeyCode>();
		private static readonly System.Collections.Generic.HashSet<KeyCode> _down = new System.Collections.Generic.HashSet<KeyCode>();
		private static readonly System.Collections.Generic.HashSet<KeyCode> _up = new System.Collections.Generic.HashSet<KeyCode>();

		private Input()
		{
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return _down.Contains(key);
		}

		public static bool GetKey(KeyCode key)
		{
			return _down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return _up.Contains(key);
		}

		internal static void Press(KeyCode key)
		{
			_pressed.Add(key);
		}

		// the host's one finger on the screen (null: none), a touch from the next frame on: Began the frame it goes
		// down, Moved or Stationary while it stays, Ended the frame after it lifts
		private static Vector2? _finger;
		private static Touch[] _touches = new Touch[0];

		public static int touchCount
		{
			get { return _touches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return _touches[index];
		}

		internal static void Finger(Vector2? position)
		{
			_finger = position;
		}

		private static void nextTouch()
		{
			bool held = _touches.Length > 0 && _touches[0].phase != TouchPhase.Ended;
			if (_finger.HasValue)
				_touches = new Touch[] { new Touch(_finger.Value, !held ? TouchPhase.Began : (_finger.Value != _touches[0].position ? TouchPhase.Moved : TouchPhase.Stationary)) };
			else
				_touches = held ? new Touch[] { new Touch(_touches[0].position, TouchPhase.Ended) } : new Touch[0];
		}

		internal static void NextFrame()
		{
			_up.Clear();
			_up.UnionWith(_down);
			_down.Clear();
			_down.UnionWith(_pressed);
			_pressed.Clear();
			nextTouch();
		}

		internal static void Clear()
		{
			_pressed.Clear();
			_down.Clear();
			_up.Clear();
			_finger = null;
			_touches = new Touch[0];
		}
	}

	// a finger on the screen (the host has one: id 0), in pixels from the bottom left
	public struct Touch
	{
		private readonly Vector2 _position;
		private readonly TouchPhase _phase;

		internal Touch(Vector2 position, TouchPhase phase)
		{
			_position = position;
			_phase = phase;
		}

		public int fingerId
		{
			get { return 0; }
		}

		public Vector2 position
		{
			get { return _position; }
		}

		public TouchPhase phase
		{
			get { return _phase; }
		}
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Alpha5 = 53,
		Alpha6 = 54,
		Alpha7 = 55,
		Alpha8 = 56,
		Alpha9 = 57,
		A = 97,
		B = 98,
		C = 99,
		D = 100,
		E = 101,
		F = 102,
		G = 103,
		H = 104,
		I = 105,
		J = 106,
		K = 107,
		L = 108,
		M = 109,
		N = 110,
		O = 111,
		P = 112,
		Q = 113,
		R = 114,
		S = 115,
		T = 116,
		U = 117,
		V = 118,
		W = 119,
		X = 120,
		Y = 121,
		Z = 122,
		Delete = 127,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Home = 278,
		Menu = 319
	}

	// to the console
	public sealed class Debug
	{
		private Debug()
		{
		}

		public static void Log(object message)
		{
			Console.Out.WriteLine(message);
		}

		public static void Log(object message, Object context)
		{
			Log(message);
		}

		public static void LogWarning(object message)
		{
			Console.Out.WriteLine("Warning: " + message);
		}

		public static void LogWarning(object message, Object context)
		{
			LogWarning(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
		}

		public static void LogError(object message, Object context)
		{
			LogError(message);
		}

		public static void LogException(Exception exception)
		{
			Console.Error.WriteLine("Exception: " + exception);
		}
	}

	// served by the host's prefab table, else by the data files under Resources/
	public sealed class Resources
	{
		private Resources()
		{
		}

		public static Object Load(string path)
		{
			return Engine.LoadAsset(path);
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = Engine.LoadAsset(path);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
	}

	public class TextAsset : Object
	{
		private byte[] _bytes = new byte[0];

		public string text
		{
			get { return Encoding.UTF8.GetString(_bytes); }
		}

		public byte[] bytes
		{
			get { return _bytes; }
		}

		// a data file under Resources/ beside the program, found by its name without extension
		internal static TextAsset FromResources(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
			if (!Directory.Exists(dir))
				return null;
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*")) {
				TextAsset asset = new TextAsset();
				asset.name = Path.GetFileName(path);
				asset._bytes = File.ReadAllBytes(file);
				return asset;
			}
			return null;
		}
	}

	public class Material : Object
	{
		protected Material()
		{
		}

		public Color color = Color.white;
		public Vector2 mainTextureScale = Vector2.one;
		public Texture2D mainTexture;

		private readonly System.Collections.Generic.Dictionary<string, Vector2> _textureOffsets = new System.Collections.Generic.Dictionary<string, Vector2>();

		// a copy of source (Renderer.material)
		public Material(Material source)
		{
			name = source.name + " (Instance)";
			foreach (System.Collections.Generic.KeyValuePair<string, Vector2> offset in source._textureOffsets)
				_textureOffsets[offset.Key] = offset.Value;
			color = source.color;
			mainTextureScale = source.mainTextureScale;
			mainTexture = source.mainTexture;
			foreach (System.Collections.Generic.KeyValuePair<string, Color> c in source._colors)
				_colors[c.Key] = c.Value;
			foreach (System.Collections.Generic.KeyValuePair<string, float> f in source._floats)
				_floats[f.Key] = f.Value;
		}

		internal Material(string name)
		{
			this.name = name;
		}

		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			_textureOffsets[propertyName] = offset;
		}

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 offset;
			return _textureOffsets.TryGetValue(propertyName, out offset) ? offset : Vector2.zero;
		}

		// the shader's colour and number properties, held ("_Color" is color)
		private readonly System.Collections.Generic.Dictionary<string, Color> _colors = new System.Collections.Generic.Dictionary<string, Color>();
		private readonly System.Collections.Generic.Dictionary<string, float> _floats = new System.Collections.Generic.Dictionary<string, float>();

		public void SetColor(string propertyName, Color value)
		{
			if (propertyName == "_Color")
				color = value;
			else
				_colors[propertyName] = value;
		}

		public void SetFloat(string propertyName, float value)
		{
			_floats[propertyName] = value;
		}
	}

	// an image asset; it holds nothing to draw
	public class Texture2D : Object
	{
	}

	// an orthographic camera looking along its forward: a point a pixel off the middle of the screen
	// is a world unit off its axis (EZ GUI's UI camera); it draws nothing
	public class Camera : Behaviour
	{
		protected Camera()
		{
		}

		// the first active camera tagged MainCamera (Unity 3's name for Camera.main)
		public static Camera mainCamera
		{
			get {
				foreach (Object o in FindObjectsOfType(typeof(Camera))) {
					Camera c = (Camera)o;
					if (c.enabled && c.CompareTag("MainCamera"))
						return c;
				}
				return null;
			}
		}

		// width over height of the screen it draws to
		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = transform.InverseTransformPoint(position);
			return new Vector3(local.x + 0.5f * Screen.width, local.y + 0.5f * Screen.height, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = transform.TransformPoint(new Vector3(position.x - 0.5f * Screen.width, position.y - 0.5f * Screen.height, 0f));
			return new Ray(origin, transform.forward);
		}
	}
}
