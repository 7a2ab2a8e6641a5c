// The player's commands, one a line: what a touch, a key or the phone would do, then a frame.
//   tap NAME                 a touch on the active button whose GameObject is NAME (PARENT/NAME: the one under PARENT)
//   send OBJECT METHOD [ARG] SendMessage to the named active object
//   key NAME                 a key press (Escape is the phone's back button)
//   type NAME TEXT           text into the named text field, then commit
//   drag X Y DX DY SECONDS   a finger down at screen pixel X,Y (from the bottom left), moved by DX,DY over SECONDS of
//                            frames, lifted; the EZ GUI control under it gets the DRAG events
//   wait SECONDS             run frames for that long
//   scene NAME               load a scene from the scene table
//   open PREFAB              instantiate a prefab from the prefab table
//   screen                   print the active widgets: object name, text, state (a sprite's material)
//   quit                     end
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using StandIn;
using UnityEngine;

namespace TorchPlayer
{
	public class Commands
	{
		private readonly TextWriter _out;

		public Commands(TextWriter output)
		{
			_out = output;
		}

		// false when the player should end
		public bool Execute(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				return true;
			string[] words = line.Split(new[] { ' ' }, 2);
			string verb = words[0];
			string rest = words.Length > 1 ? words[1].Trim() : string.Empty;

			switch (verb) {
			case "quit":
				return false;
			case "wait":
				wait(float.Parse(rest, CultureInfo.InvariantCulture));
				return !Engine.QuitRequested;
			case "tap":
				tap(rest);
				break;
			case "send":
				send(rest.Split(new[] { ' ' }, 3));
				break;
			case "key":
				key(rest);
				break;
			case "type":
				type(rest.Split(new[] { ' ' }, 2));
				break;
			case "drag":
				drag(Array.ConvertAll(rest.Split(' '), w => float.Parse(w, CultureInfo.InvariantCulture)));
				break;
			case "scene":
				Application.LoadLevel(rest);
				break;
			case "open":
				open(rest);
				break;
			case "screen":
				screen();
				break;
			default:
				_out.WriteLine("unknown command: " + verb);
				return true;
			}
			Engine.Frame();
			return !Engine.QuitRequested;
		}

		// the front-most (last made) active object of that name; "A/B" names a B under an A
		private static GameObject findActive(string name, Predicate<GameObject> has)
		{
			GameObject found = null;
			foreach (GameObject go in Engine.LiveObjects()) {
				if (named(go, name) && go.activeInHierarchy && has(go))
					found = go;
			}
			return found;
		}

		private static bool named(GameObject go, string path)
		{
			int slash = path.LastIndexOf('/');
			if (slash < 0)
				return go.name == path;
			if (go.name != path.Substring(slash + 1))
				return false;
			for (Transform up = go.transform.parent; up != null; up = up.parent) {
				if (named(up.gameObject, path.Substring(0, slash)))
					return true;
			}
			return false;
		}

		private void tap(string name)
		{
			GameObject go = findActive(name, g => g.GetComponent<IUIObject>() != null);
			if (go == null) {
				_out.WriteLine("no active button " + name);
				return;
			}
			IUIObject control = go.GetComponent<IUIObject>();
			POINTER_INFO ptr = new POINTER_INFO();
			ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
			ptr.targetObj = control;
			control.OnInput(ref ptr);
		}

		private void send(string[] args)
		{
			GameObject go = args.Length >= 2 ? findActive(args[0], g => true) : null;
			if (go == null) {
				_out.WriteLine(args.Length >= 2 ? "no active object " + args[0] : "usage: send OBJECT METHOD [ARG]");
				return;
			}
			if (args.Length < 3) {
				go.SendMessage(args[1]);
				return;
			}
			go.SendMessage(args[1], argument(go, args[1], args[2]));
		}

		// the argument as the receiving method takes it (a number, an enum member, a string)
		private static object argument(GameObject go, string method, string text)
		{
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) {
				for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						ParameterInfo[] ps = m.GetParameters();
						if (m.Name != method || ps.Length != 1)
							continue;
						Type p = ps[0].ParameterType;
						if (p.IsEnum)
							return Enum.Parse(p, text, true);
						if (p != typeof(object) && typeof(IConvertible).IsAssignableFrom(p))
							return Convert.ChangeType(text, p, CultureInfo.InvariantCulture);
						return text;
					}
				}
			}
			return text;
		}

		private void key(string name)
		{
			KeyCode code;
			if (!Enum.TryParse(name, true, out code)) {
				_out.WriteLine("unknown key " + name);
				return;
			}
			Engine.PressKey(code);
		}

		private void type(string[] args)
		{
			GameObject go = args.Length == 2 ? findActive(args[0], g => g.GetComponent<IKeyFocusable>() != null) : null;
			if (go == null) {
				_out.WriteLine(args.Length == 2 ? "no active text field " + args[0] : "usage: type NAME TEXT");
				return;
			}
			IKeyFocusable field = go.GetComponent<IKeyFocusable>();
			int insert = args[1].Length;
			field.SetInputText(args[1], ref insert);
			field.Commit();
		}

		// the finger goes down (a frame), moves evenly to X+DX,Y+DY over the seconds' frames in real time as wait (the control
		// under where it went down gets a DRAG with each frame's move), then lifts (the frame after Execute's)
		private void drag(float[] args)
		{
			if (args.Length != 5) {
				_out.WriteLine("usage: drag X Y DX DY SECONDS");
				return;
			}
			Vector2 start = new Vector2(args[0], args[1]);
			Vector2 move = new Vector2(args[2], args[3]);
			IUIObject control = controlAt(start);
			int frames = Math.Max(1, (int)Math.Ceiling(args[4] / Engine.FixedDeltaTime - 0.0001));
			Stopwatch clock = Stopwatch.StartNew();
			float began = Time.time;
			Engine.Finger(start);
			frame(clock, began);
			for (int i = 1; i <= frames && !Engine.QuitRequested; i++) {
				Engine.Finger(start + move * ((float)i / frames));
				frame(clock, began);
				if (control == null)
					continue;
				POINTER_INFO ptr = new POINTER_INFO();
				ptr.evt = POINTER_INFO.INPUT_EVENT.DRAG;
				ptr.targetObj = control;
				ptr.inputDelta = move / frames;
				control.OnInput(ref ptr);
			}
			Engine.Finger(null);
		}

		// the front-most active button whose sprite covers that pixel (as the UI camera shows it: a pixel a unit)
		private static IUIObject controlAt(Vector2 pixel)
		{
			Camera camera = UIManager.instance != null ? UIManager.instance.uiCameras[0].camera : null;
			UIButton found = null;
			float nearest = float.MaxValue;
			foreach (GameObject go in Engine.LiveObjects()) {
				UIButton btn = go.GetComponent<UIButton>();
				if (camera == null || btn == null || !go.activeInHierarchy)
					continue;
				Vector3 at = camera.WorldToScreenPoint(go.transform.position);
				if (Math.Abs(at.x - pixel.x) < 0.5f * btn.width && Math.Abs(at.y - pixel.y) < 0.5f * btn.height && at.z <= nearest) {
					found = btn;
					nearest = at.z;
				}
			}
			return found;
		}

		// frames in real time, so that answers from a server come in as they would
		private static void wait(float seconds)
		{
			Stopwatch clock = Stopwatch.StartNew();
			float end = Time.time + seconds;
			float start = Time.time;
			while (Time.time < end - 0.0001f && !Engine.QuitRequested)
				frame(clock, start);
		}

		// a frame, then as long as it is ahead of the real time since start
		private static void frame(Stopwatch clock, float start)
		{
			Engine.Frame();
			int ahead = (int)((Time.time - start) * 1000 - clock.ElapsedMilliseconds);
			if (ahead > 0)
				Thread.Sleep(ahead);
		}

		// as the code opens a prefab: instantiated, a UI prefab under the UI camera, then shown
		private void open(string name)
		{
			GameObject prefab = Resources.Load(name) as GameObject;
			if (prefab == null) {
				_out.WriteLine("no prefab " + name);
				return;
			}
			GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
			if (PrefabTable.IsUI(name) && UIManager.instance != null) {
				go.transform.parent = UIManager.instance.uiCameras[0].camera.transform;
				go.transform.localPosition = Vector3.forward;
				go.transform.localRotation = Quaternion.identity;
			}
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) {
				MethodInfo show = mb.GetType().GetMethod("Show", BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
				if (show == null) {
					foreach (MethodInfo m in mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)) {
						if (m.Name == "Show" && Array.TrueForAll(m.GetParameters(), p => p.IsOptional))
							show = m;
					}
				}
				if (show != null) {
					try {
						show.Invoke(mb, Array.ConvertAll(show.GetParameters(), p => p.DefaultValue));
					}
					catch (TargetInvocationException e) {
						UnityEngine.Debug.LogException(e.InnerException);	// as Unity: the script's exception is logged, the game goes on
					}
					break;
				}
			}
		}

		private void screen()
		{
			_out.WriteLine("[" + Application.loadedLevelName + "]");
			foreach (GameObject go in Engine.LiveObjects()) {
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.GetComponents<Component>()) {
					if (c is UIButton)
						_out.WriteLine("{0}  UIButton  \"{1}\"  {2}{3}", go.name, escape(((UIButton)c).Text), ((UIButton)c).controlState, drawnWith(go));
					else if (c is SpriteText)
						_out.WriteLine("{0}  SpriteText  \"{1}\"", go.name, escape(((SpriteText)c).Text));
					else if (c is UIRadioBtn)
						_out.WriteLine("{0}  UIRadioBtn  \"{1}\"  {2}", go.name, escape(((UIRadioBtn)c).Text), ((UIRadioBtn)c).Value ? "on" : "off");
					else if (c is IKeyFocusable)
						_out.WriteLine("{0}  {1}  \"{2}\"", go.name, c.GetType().Name, escape(((IKeyFocusable)c).Content));
					else if (c is AudioSource && ((AudioSource)c).isPlaying)
						_out.WriteLine("{0}  AudioSource  playing", go.name);
					else if (c is TorchPCLocalController || c is TorchPCSimulatedController)	// the 3D view: where the players' characters stand and face
						_out.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}  at ({1:0.0}, {2:0.0})  facing {3:0}  {4}", go.name, go.transform.position.x, go.transform.position.z,
							go.transform.eulerAngles.y, ((TorchCharacterController)c).GetCharState()));
				}
			}
		}

		// the material a sprite draws with and the offset on its texture, when it has one
		private static string drawnWith(GameObject go)
		{
			Renderer r = go.GetComponent<Renderer>();
			if (r == null || r.sharedMaterial == null)
				return string.Empty;
			Vector2 offset = r.sharedMaterial.mainTextureOffset;
			return string.Format(CultureInfo.InvariantCulture, "  material {0} offset ({1}, {2})", r.sharedMaterial.name, offset.x, offset.y);
		}

		private static string escape(string text)
		{
			return (text ?? string.Empty).Replace("\n", "\\n");
		}
	}
}
