// Stand-in for the LeanTween plug-in: linear moves of one local position axis, with a completion callback.
using System;
using UnityEngine;

public static class LeanTween
{
	public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
	{
		return LeanTweenRunner.launch(gameObject, 0, to, time);
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		return LeanTweenRunner.launch(gameObject, 1, to, time);
	}
}

public class LTDescr
{
	internal Action onComplete;

	internal LTDescr() { }

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}
}

// Ticks one LeanTween tween from the tweened object, so no state is kept outside the scene.
internal sealed class LeanTweenRunner : MonoBehaviour
{
	int axis;
	float from, to, time, elapsed;
	bool begun;
	LTDescr descr;

	internal static LTDescr launch(GameObject target, int axis, float to, float time)
	{
		foreach (Component c in target.components.ToArray())
		{
			LeanTweenRunner running = c as LeanTweenRunner;
			if (running != null && running.axis == axis) Destroy(running);
		}
		LeanTweenRunner runner = target.AddComponent<LeanTweenRunner>();
		runner.axis = axis;
		runner.to = to;
		runner.time = time;
		runner.descr = new LTDescr();
		return runner.descr;
	}

	void Update()
	{
		// Replaced earlier this frame: no more changes.
		if (destroyPending) return;
		Vector3 p = transform.localPosition;
		if (!begun)
		{
			begun = true;
			from = axis == 0 ? p.x : p.y;
		}
		elapsed += Time.deltaTime;
		bool done = elapsed >= time - 1e-5f;
		float value = done ? to : from + (to - from) * (elapsed / time);
		if (axis == 0) p.x = value;
		else p.y = value;
		transform.localPosition = p;
		if (!done) return;
		Destroy(this);
		if (descr.onComplete != null) descr.onComplete();
	}
}
