// Stand-in for the Unity engine's legacy animation (UnityEngine.Animation, AnimationState,
// AnimationClip, AnimationEvent, WrapMode): they hold the clips, the states asked for by name and
// their settings (time, speed, layer, weight), and which one plays; nothing is moved or drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
	}

	public class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> _events = new List<AnimationEvent>();

		public WrapMode wrapMode = WrapMode.Default;

		public float length
		{
			get { return 0f; }
		}

		public void AddEvent(AnimationEvent evt)
		{
			_events.Add(evt);
		}
	}

	public sealed class AnimationEvent
	{
		public string functionName = string.Empty;
		public int intParameter;
		public float time;
	}

	public sealed class AnimationState
	{
		internal readonly List<Transform> _mixingTransforms = new List<Transform>();
		internal AnimationClip _clip;
		internal bool _enabled;

		public string name;
		public float time;
		public float speed = 1f;
		public int layer;
		public float weight;

		public float length
		{
			get { return null != _clip ? _clip.length : 0f; }
		}

		public void AddMixingTransform(Transform mix)
		{
			_mixingTransforms.Add(mix);
		}
	}

	public class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();
		private string _playing;

		// the default clip
		public AnimationClip clip;

		// the state of that name (made at the first use)
		public AnimationState this[string name]
		{
			get {
				AnimationState state;
				if (!_states.TryGetValue(name ?? string.Empty, out state)) {
					state = new AnimationState();
					state.name = name;
					if (null != clip && clip.name == name)
						state._clip = clip;
					_states[name ?? string.Empty] = state;
				}
				return state;
			}
		}

		// plays that state from its start (fading is not done: it plays at once)
		public void CrossFade(string name, float fadeLength = 0.3f)
		{
			AnimationState state = this[name];
			state.time = 0f;
			state._enabled = true;
			state.weight = 1f;
			_playing = name;
		}

		public void Stop()
		{
			foreach (AnimationState state in _states.Values)
				state._enabled = false;
			_playing = null;
		}
	}
}
