// Stand-in for the Unity engine's coroutines (UnityEngine.Coroutine, YieldInstruction, WaitForSeconds):
// `yield return null` resumes next frame, WaitForSeconds after that much game time, a yielded
// Coroutine when it ends, a yielded IEnumerator runs nested first.
using System;
using System.Collections;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public class YieldInstruction
	{
		// true while a coroutine that yielded this must still wait
		internal virtual bool keepWaiting
		{
			get { return false; }
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;

		public WaitForSeconds(float seconds)
		{
			_seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour _owner;
		internal readonly IEnumerator _routine;
		internal readonly string _methodName;
		internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		internal bool _done;
		internal float _resumeAt;
		internal YieldInstruction _waitFor;
		internal int _lastStepFrame = -1;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			_owner = owner;
			_routine = routine;
			_methodName = methodName;
			_stack.Push(routine);
		}

		internal override bool keepWaiting
		{
			get { return !_done; }
		}
	}
}

namespace StandIn
{
	using UnityEngine;

	internal static class Coroutines
	{
		private static readonly List<Coroutine> _running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
				return null;
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine, methodName);
			_running.Add(c);
			step(c);
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in _running.ToArray()) {
				if (ReferenceEquals(c._owner, owner) && match(c))
					finish(c);
			}
		}

		internal static void StopAll(GameObject go)
		{
			foreach (Coroutine c in _running.ToArray()) {
				if (ReferenceEquals(c._owner.gameObject, go))
					finish(c);
			}
		}

		internal static void Clear()
		{
			foreach (Coroutine c in _running.ToArray())
				finish(c);
		}

		// once a frame, after Update
		internal static void StepAll()
		{
			foreach (Coroutine c in _running.ToArray()) {
				if (!c._done && c._lastStepFrame != Time.frameCount)
					step(c);
			}
		}

		private static void finish(Coroutine c)
		{
			c._done = true;
			_running.Remove(c);
		}

		private static void step(Coroutine c)
		{
			c._lastStepFrame = Time.frameCount;
			while (!c._done) {
				if (c._resumeAt > Time.time)
					return;
				if (c._waitFor != null) {
					if (c._waitFor.keepWaiting)
						return;
					c._waitFor = null;
				}

				IEnumerator top = c._stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				}
				catch (Exception e) {
					Debug.LogException(e);
					finish(c);
					return;
				}
				if (c._done)
					return;
				if (!more) {
					c._stack.Pop();
					if (c._stack.Count == 0) {
						finish(c);
						return;
					}
					continue;
				}

				object current = top.Current;
				if (current is WaitForSeconds) {
					c._resumeAt = Time.time + ((WaitForSeconds)current)._seconds;
					return;
				}
				if (current is IEnumerator) {
					c._stack.Push((IEnumerator)current);
					continue;
				}
				// WaitForEndOfFrame skips the waiting branch. It reaches the return below, so the
				// routine next runs in the following StepAll, one frame later. Unity instead
				// resumes it at the end of the same frame.
				if (current is YieldInstruction && !(current is WaitForEndOfFrame)) {
					c._waitFor = (YieldInstruction)current;
					continue;
				}
				// null, WaitForEndOfFrame and anything else: next frame
				return;
			}
		}
	}
}
