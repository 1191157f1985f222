// Stand-in for the Unity engine: the player loop that calls the scripts, runs coroutines and invokes,
// destroys objects and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal sealed class Invocation
		{
			internal readonly string methodName;
			internal double at;
			internal readonly float repeatRate;

			internal Invocation(string methodName, double at, float repeatRate)
			{
				this.methodName = methodName;
				this.at = at;
				this.repeatRate = repeatRate;
			}
		}

		sealed class PendingDestroy
		{
			internal Object target;
			internal double at;
		}

		const double epsilon = 1e-5;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static int frame;
		internal static string pendingLevel;

		internal static MethodInfo findMethod(Type type, string name)
		{
			string key = type.FullName + "::" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
				}
			}
			methods[key] = found;
			return found;
		}

		// Calls a script's method; an exception is logged and the loop goes on, as in Unity.
		internal static void call(MonoBehaviour target, MethodInfo method, object[] args)
		{
			object result = null;
			try
			{
				result = method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.ToString());
			}
			catch (ArgumentException e)
			{
				Debug.LogError(method.Name + ": " + e.Message);
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null) target.StartCoroutine(routine);
		}

		internal static void sendLifecycle(MonoBehaviour target, string name, params object[] args)
		{
			MethodInfo method = findMethod(target.GetType(), name);
			if (method == null) return;
			call(target, method, method.GetParameters().Length == 0 ? null : args);
		}

		internal static void wake(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			sendLifecycle(b, "Awake");
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) sendLifecycle(b, "OnEnable");
		}

		static void subtree(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.transform.children.ToArray()) subtree(child.gameObject, into);
		}

		internal static List<GameObject> activeIn(GameObject root)
		{
			List<GameObject> all = new List<GameObject>();
			subtree(root, all);
			return all.FindAll(go => go.activeInHierarchy);
		}

		internal static void activate(GameObject root) { applyActivation(root, new List<GameObject>()); }

		internal static void applyActivation(GameObject root, List<GameObject> before)
		{
			List<GameObject> after = activeIn(root);
			foreach (GameObject go in before)
			{
				if (after.Contains(go)) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null) continue;
					if (b.awoken && b.enabled) sendLifecycle(b, "OnDisable");
					b.StopAllCoroutines();
				}
			}
			foreach (GameObject go in after)
			{
				if (before.Contains(go)) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.destroyed || !go.activeInHierarchy) continue;
					if (!b.awoken) wake(b);
					else if (b.enabled) sendLifecycle(b, "OnEnable");
				}
			}
		}

		internal static void scheduleDestroy(Object target, float t)
		{
			target.destroyPending = true;
			PendingDestroy pending = new PendingDestroy();
			pending.target = target;
			pending.at = Time.exactTime + t;
			destroys.Add(pending);
		}

		internal static void destroyNow(Object target)
		{
			if (target.destroyed) return;
			GameObject go = target as GameObject;
			if (go != null)
			{
				List<GameObject> all = new List<GameObject>();
				subtree(go, all);
				List<GameObject> active = activeIn(go);
				foreach (GameObject g in all)
				{
					foreach (Component c in g.components.ToArray()) destroyComponent(c, active.Contains(g));
					g.destroyed = true;
					objects.Remove(g);
				}
				go.transform.attach(null);
				return;
			}
			// A Transform is removed like any other component here, whereas Unity refuses to
			// destroy a Transform and logs an error.
			Component component = (Component)target;
			destroyComponent(component, component.gameObject.activeInHierarchy);
			component.gameObject.components.Remove(component);
		}

		static void destroyComponent(Component c, bool active)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				if (active && b.awoken && b.enabled) sendLifecycle(b, "OnDisable");
				if (b.awoken) sendLifecycle(b, "OnDestroy");
				b.StopAllCoroutines();
				b.invocations.Clear();
				behaviours.Remove(b);
			}
			c.destroyed = true;
		}

		internal static void advance(Coroutine c)
		{
			if (c.done) return;
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
				more = false;
			}
			if (!more || c.done)
			{
				c.done = true;
				c.owner.coroutines.Remove(c);
				// A coroutine that waits for this one goes on at once.
				foreach (Coroutine waiter in c.waiters)
				{
					if (waiter.waitingOn == c && !waiter.owner.destroyed && waiter.owner.gameObject.activeInHierarchy) advance(waiter);
				}
				return;
			}
			c.waitingOn = c.routine.Current;
			c.yieldFrame = frame;
			WaitForSeconds wait = c.waitingOn as WaitForSeconds;
			if (wait != null) c.resumeAt = Time.exactTime + wait.seconds;
			Coroutine inner = c.waitingOn as Coroutine;
			if (inner != null && !inner.done) inner.waiters.Add(c);
		}

		enum Phase { Fixed, Update, EndOfFrame }

		static bool due(Coroutine c, Phase phase)
		{
			object w = c.waitingOn;
			if (w is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
			if (phase == Phase.EndOfFrame || c.yieldFrame >= frame) return false;
			if (w is WaitForFixedUpdate) return phase == Phase.Fixed;
			if (phase != Phase.Update) return false;
			if (w is WaitForSeconds) return Time.exactTime >= c.resumeAt - epsilon;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is WWW) return ((WWW)w).isDone;
			return true;
		}

		static void resume(Phase phase)
		{
			List<Coroutine> ready = new List<Coroutine>();
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.destroyed || !b.gameObject.activeInHierarchy) continue;
				foreach (Coroutine c in b.coroutines.ToArray())
				{
					if (due(c, phase)) ready.Add(c);
				}
			}
			foreach (Coroutine c in ready)
			{
				if (!c.owner.destroyed && c.owner.gameObject.activeInHierarchy) advance(c);
			}
		}

		static void each(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.started && b.isRunning) sendLifecycle(b, message);
			}
		}

		static void startPending()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
				{
					if (b.started || !b.awoken || !b.isRunning) continue;
					b.started = true;
					any = true;
					sendLifecycle(b, "Start");
				}
				if (!any) return;
			}
		}

		static void runInvokes()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				foreach (Invocation i in b.invocations.ToArray())
				{
					if (b.destroyed || Time.exactTime < i.at - epsilon || !b.invocations.Contains(i)) continue;
					if (i.repeatRate > 0) i.at += i.repeatRate;
					else b.invocations.Remove(i);
					MethodInfo method = findMethod(b.GetType(), i.methodName);
					if (method == null) Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + i.methodName + " couldn't be called.");
					else call(b, method, null);
				}
			}
		}

		static void endOfFrame()
		{
			foreach (PendingDestroy d in destroys.ToArray())
			{
				if (Time.exactTime < d.at - epsilon) continue;
				destroys.Remove(d);
				destroyNow(d.target);
			}
			if (pendingLevel == null) return;
			string level = pendingLevel;
			pendingLevel = null;
			loadLevel(level);
		}

		internal static void loadLevel(string level)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) destroyNow(go);
			}
			Application.loadedLevelName = level;
			if (Host.sceneLoader != null) Host.sceneLoader(level);
		}

		internal static void step(float dt)
		{
			// No physics step runs in this loop, so no collision or trigger message comes from it,
			// unlike Unity's.
			frame++;
			Input.beginFrame();
			// deltaTime is the host's step times timeScale with no upper limit, whereas Unity caps
			// it at Time.maximumDeltaTime.
			Time.deltaTime = dt * Time.timeScale;
			Time.exactTime += Time.deltaTime;
			startPending();
			// No FixedUpdate message is sent here, unlike Unity; only coroutines waiting on
			// WaitForFixedUpdate resume, once per frame, however long the frame.
			resume(Phase.Fixed);
			each("Update");
			runInvokes();
			resume(Phase.Update);
			each("LateUpdate");
			// OnGUI is sent once per frame with no Event behind it; Unity sends it at least twice,
			// for layout and repaint, and again for each input event.
			each("OnGUI");
			resume(Phase.EndOfFrame);
			endOfFrame();
		}

		internal static void broadcast(string message, params object[] args)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.isRunning) sendLifecycle(b, message, args);
			}
		}

		internal static void reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			destroys.Clear();
			frame = 0;
			pendingLevel = null;
		}
	}
}
