// Stand-in for the iTween plug-in: move, scale and shake tweens, each run by an iTween component on the tweened object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutCubic }

	public enum LoopType { none, loop, pingPong }

	enum Kind { moveTo, moveBy, scale, shake }

	const float epsilon = 1e-5f;

	Kind kind;
	bool isLocal;
	// The axes a MoveTo or ScaleTo sets; the others keep the value they have when the tween begins.
	float? toX, toY, toZ;
	// MoveBy's offset along the object's own axes, or the shake's largest angles.
	Vector3 amount;
	float time, delayLeft, elapsed;
	EaseType easeType;
	LoopType loopType;
	string onComplete;
	GameObject onCompleteTarget;

	bool begun, backwards;
	Vector3 from, to;
	Quaternion rotationFrom;
	System.Random shakeRandom;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = launch(target, Kind.moveTo, args);
		tween.isLocal = flag(args, "islocal");
		tween.setAxes(args, "position");
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		iTween tween = launch(target, Kind.moveBy, args);
		tween.isLocal = flag(args, "islocal");
		tween.amount = axes(args, "amount", Vector3.zero);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		launch(target, Kind.scale, args).setAxes(args, "scale");
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		ScaleTo(target, Hash("scale", scale, "time", time));
	}

	public static void ShakeRotation(GameObject target, Vector3 amount, float time)
	{
		launch(target, Kind.shake, Hash("time", time)).amount = amount;
	}

	// Places the object by length along the straight segments between the path points.
	public static void PutOnPath(GameObject target, Transform[] path, float percent)
	{
		if (path == null || path.Length == 0) return;
		float total = 0f;
		for (int i = 1; i < path.Length; i++) total += Vector3.Distance(path[i - 1].position, path[i].position);
		float left = Mathf.Clamp01(percent) * total;
		Vector3 point = path[0].position;
		for (int i = 1; i < path.Length; i++)
		{
			Vector3 a = path[i - 1].position, b = path[i].position;
			float length = Vector3.Distance(a, b);
			if (length > 0f && left <= length)
			{
				point = a + (b - a) * (left / length);
				break;
			}
			left -= length;
			point = b;
		}
		target.transform.position = point;
	}

	public static void Stop(GameObject target)
	{
		foreach (Component c in target.components.ToArray())
		{
			if (c is iTween) Destroy(c);
		}
	}

	static iTween launch(GameObject target, Kind kind, Hashtable args)
	{
		// MoveTo and MoveBy end each other; scales and shakes end their own kind.
		foreach (Component c in target.components.ToArray())
		{
			iTween running = c as iTween;
			if (running != null && group(running.kind) == group(kind)) Destroy(running);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.time = number(args, "time", 1f);
		tween.delayLeft = number(args, "delay", 0f);
		tween.easeType = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		tween.loopType = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		tween.onComplete = args["oncomplete"] as string;
		tween.onCompleteTarget = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
		return tween;
	}

	static Kind group(Kind kind) { return kind == Kind.moveBy ? Kind.moveTo : kind; }

	static float number(Hashtable args, string key, float defaultValue)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : defaultValue;
	}

	static bool flag(Hashtable args, string key) { return args.ContainsKey(key) && (bool)args[key]; }

	// The vector under key (or baseValue), with any x, y and z entries put in.
	static Vector3 axes(Hashtable args, string key, Vector3 baseValue)
	{
		Vector3 v = args.ContainsKey(key) ? (Vector3)args[key] : baseValue;
		v.x = number(args, "x", v.x);
		v.y = number(args, "y", v.y);
		v.z = number(args, "z", v.z);
		return v;
	}

	void setAxes(Hashtable args, string key)
	{
		if (args.ContainsKey(key))
		{
			Vector3 v = (Vector3)args[key];
			toX = v.x;
			toY = v.y;
			toZ = v.z;
		}
		if (args.ContainsKey("x")) toX = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) toY = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) toZ = Convert.ToSingle(args["z"]);
	}

	void Update()
	{
		// Ended earlier this frame (Stop, a newer tween, or the game's Destroy): no more changes.
		if (destroyPending) return;
		float dt = Time.deltaTime;
		if (!begun)
		{
			delayLeft -= dt;
			if (delayLeft > 0f) return;
			dt = -delayLeft;
			tweenBegin();
		}
		if (time <= 0f)
		{
			tweenApply(1f);
			tweenFinish();
			return;
		}
		elapsed += dt;
		if (elapsed < time - epsilon)
		{
			tweenApply(elapsed / time);
			return;
		}
		tweenApply(1f);
		if (loopType == LoopType.none)
		{
			tweenFinish();
			return;
		}
		elapsed = Math.Max(0f, elapsed - time) % time;
		if (loopType == LoopType.pingPong) backwards = !backwards;
	}

	Vector3 currentPosition { get { return isLocal ? transform.localPosition : transform.position; } }

	void tweenBegin()
	{
		begun = true;
		switch (kind)
		{
			case Kind.moveTo:
				from = currentPosition;
				to = new Vector3(toX ?? from.x, toY ?? from.y, toZ ?? from.z);
				break;
			case Kind.moveBy:
				from = currentPosition;
				Vector3 worldEnd = transform.position + transform.rotation * amount;
				to = worldEnd;
				if (isLocal)
				{
					// Lets the engine convert the end point to local space, then puts the object back.
					Vector3 start = transform.localPosition;
					transform.position = worldEnd;
					to = transform.localPosition;
					transform.localPosition = start;
				}
				break;
			case Kind.scale:
				from = transform.localScale;
				to = new Vector3(toX ?? from.x, toY ?? from.y, toZ ?? from.z);
				break;
			case Kind.shake:
				rotationFrom = transform.localRotation;
				shakeRandom = new System.Random(0);
				break;
		}
	}

	// progress runs 0..1 over the current leg; 1 sets the exact end of the leg.
	void tweenApply(float progress)
	{
		if (kind == Kind.shake)
		{
			if (progress >= 1f)
			{
				transform.localRotation = rotationFrom;
				return;
			}
			// A random angle within the amount on each axis, dying down over the time.
			Vector3 angles = new Vector3(shakeAngle(amount.x), shakeAngle(amount.y), shakeAngle(amount.z)) * (1f - progress);
			transform.localRotation = rotationFrom * Quaternion.Euler(angles);
			return;
		}
		Vector3 a = backwards ? to : from, b = backwards ? from : to;
		float eased = easeType == EaseType.easeOutCubic ? 1f - (1f - progress) * (1f - progress) * (1f - progress) : progress;
		Vector3 value = progress >= 1f ? b : a + (b - a) * eased;
		if (kind == Kind.scale) transform.localScale = value;
		else if (isLocal) transform.localPosition = value;
		else transform.position = value;
	}

	float shakeAngle(float limit) { return limit * (float)(shakeRandom.NextDouble() * 2.0 - 1.0); }

	void tweenFinish()
	{
		Destroy(this);
		if (onComplete != null && onCompleteTarget != null) onCompleteTarget.sendMessage(onComplete, null, false, false);
	}
}
