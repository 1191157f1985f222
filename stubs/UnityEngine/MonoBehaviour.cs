// Stand-in for the Unity engine: MonoBehaviour with its coroutines and invokes, and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal object waitingOn;
		internal double resumeAt;
		internal int yieldFrame;
		internal bool done;
		internal readonly List<Coroutine> waiters = new List<Coroutine>();

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal List<Coroutine> coroutines = new List<Coroutine>();
		internal List<Engine.Invocation> invocations = new List<Engine.Invocation>();

		internal bool isRunning { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }

		internal override void enabledChanged()
		{
			if (!awoken || !gameObject.activeInHierarchy) return;
			Engine.sendLifecycle(this, enabled ? "OnEnable" : "OnDisable");
		}

		// Runs the routine at once up to its first yield.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(this, routine);
			coroutines.Add(coroutine);
			Engine.advance(coroutine);
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = Engine.findMethod(GetType(), methodName);
			if (method == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return StartCoroutine((IEnumerator)method.Invoke(this, null));
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear();
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invocations.Add(new Engine.Invocation(methodName, Time.exactTime + time, repeatRate));
		}

		public void CancelInvoke() { invocations.Clear(); }

		public void CancelInvoke(string methodName) { invocations.RemoveAll(i => i.methodName == methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
