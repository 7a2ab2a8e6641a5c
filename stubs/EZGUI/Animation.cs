// Stand-in for EZ GUI's animations (EZAnimation, AnimateScale, AnimatePosition, and the EZAnimator
// that runs them): AnimateScale.Do moves a GameObject's local scale from a start to an end value,
// AnimatePosition.Do its local position to a point, over a duration after a delay, frame by frame
// through the interpolator given, as the library does. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public abstract class EZAnimation
{
	public enum ANIM_MODE
	{
		By,
		To,
		FromTo
	}

	// the value at time of duration, from start by delta
	public delegate float Interpolator(float time, float start, float delta, float duration);

	protected float _elapsed;
	protected float _duration;
	protected float _delay;
	protected Interpolator _interpolator;

	public static float cubicOut(float time, float start, float delta, float duration)
	{
		time = time / duration - 1f;
		return delta * (time * time * time + 1f) + start;
	}

	// false once done
	internal bool Step(float deltaTime)
	{
		if (_delay > 0f) {
			_delay -= deltaTime;
			return true;
		}
		_elapsed = Mathf.Min(_elapsed + deltaTime, _duration);
		if (!Apply())
			return false;
		return _elapsed < _duration;
	}

	// false when the subject is gone
	protected abstract bool Apply();

	internal abstract GameObject Subject { get; }
}

public class AnimateScale : EZAnimation
{
	private GameObject _subject;
	private Vector3 _start;
	private Vector3 _delta;

	public static AnimateScale Do(GameObject sub, ANIM_MODE mode, Vector3 begin, Vector3 dest, Interpolator interp, float dur)
	{
		return Do(sub, mode, begin, dest, interp, dur, 0f);
	}

	// after delay seconds
	public static AnimateScale Do(GameObject sub, ANIM_MODE mode, Vector3 begin, Vector3 dest, Interpolator interp, float dur, float delay)
	{
		AnimateScale anim = new AnimateScale();
		anim._delay = delay;
		anim._subject = sub;
		anim._start = mode == ANIM_MODE.FromTo ? begin : sub.transform.localScale;
		anim._delta = mode == ANIM_MODE.By ? dest : dest - anim._start;
		anim._interpolator = interp;
		anim._duration = dur;
		EZAnimator.Run(anim);
		return anim;
	}

	internal override GameObject Subject
	{
		get { return _subject; }
	}

	protected override bool Apply()
	{
		if (_subject == null)
			return false;
		Vector3 scale = _duration > 0f
			? new Vector3(_interpolator(_elapsed, _start.x, _delta.x, _duration), _interpolator(_elapsed, _start.y, _delta.y, _duration), _interpolator(_elapsed, _start.z, _delta.z, _duration))
			: _start + _delta;
		_subject.transform.localScale = scale;
		return true;
	}
}

// moves a GameObject's local position to a point over a duration, after a delay
public class AnimatePosition : EZAnimation
{
	private GameObject _subject;
	private Vector3 _start;
	private Vector3 _delta;
	private Vector3 _dest;
	private ANIM_MODE _mode;
	private bool _begun;

	public static AnimatePosition Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay)
	{
		AnimatePosition anim = new AnimatePosition();
		anim._subject = sub;
		anim._mode = mode;
		anim._dest = dest;
		anim._interpolator = interp;
		anim._duration = dur;
		anim._delay = delay;
		EZAnimator.Run(anim);
		return anim;
	}

	internal override GameObject Subject
	{
		get { return _subject; }
	}

	protected override bool Apply()
	{
		if (_subject == null)
			return false;
		if (!_begun) {
			// the start is where the subject is when the animation begins
			_begun = true;
			_start = _subject.transform.localPosition;
			_delta = _mode == ANIM_MODE.By ? _dest : _dest - _start;
		}
		Vector3 pos = _duration > 0f
			? new Vector3(_interpolator(_elapsed, _start.x, _delta.x, _duration), _interpolator(_elapsed, _start.y, _delta.y, _duration), _interpolator(_elapsed, _start.z, _delta.z, _duration))
			: _start + _delta;
		_subject.transform.localPosition = pos;
		return true;
	}
}

// runs the animations, one step a frame (the library's own object, "EZAnimator")
public class EZAnimator : MonoBehaviour
{
	private static EZAnimator _instance = null;
	private readonly List<EZAnimation> _animations = new List<EZAnimation>();

	public static EZAnimator instance
	{
		get {
			if (_instance == null) {
				GameObject go = new GameObject("EZAnimator");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<EZAnimator>();
			}
			return _instance;
		}
	}

	// stops the animations running on that object where they are
	public void Stop(GameObject subject)
	{
		_animations.RemoveAll(a => a.Subject == subject);
	}

	internal static void Run(EZAnimation anim)
	{
		instance.run(anim);
	}

	private void run(EZAnimation anim)
	{
		// a new animation of the same kind on the same object replaces the running one
		_animations.RemoveAll(a => a.GetType() == anim.GetType() && a.Subject == anim.Subject);
		_animations.Add(anim);
		anim.Step(0f);
	}

	void Update()
	{
		foreach (EZAnimation anim in _animations.ToArray()) {
			if (!anim.Step(Time.deltaTime))
				_animations.Remove(anim);
		}
	}
}
