// Stand-in for the 2D Toolkit plug-in: sprites, text meshes and frame-timed sprite animation. Art is names only.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	int id;
	string nameSet;

	public int spriteId
	{
		get { return id; }
		set { id = value; nameSet = null; }
	}

	// The name last given to SetSprite(string); null once an id is set instead.
	public string spriteName { get { return nameSet; } }

	public void SetSprite(int id) { spriteId = id; }

	public void SetSprite(string name) { nameSet = name; }
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text { get; set; } = "";
}

public class tk2dSpriteAnimationFrame
{
	public int spriteId;
	public bool triggerEvent;
	public string eventInfo = "";
}

public class tk2dSpriteAnimationClip
{
	public enum WrapMode
	{
		Loop,
		Once
	}

	public string name;
	public tk2dSpriteAnimationFrame[] frames;
	public float fps = 30;
	public WrapMode wrapMode;

	public tk2dSpriteAnimationFrame GetFrame(int frame) { return frames[frame]; }
}

public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips;

	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		if (clips == null) return null;
		foreach (tk2dSpriteAnimationClip clip in clips)
		{
			if (clip != null && clip.name == name) return clip;
		}
		return null;
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimation Library;
	public int DefaultClipId;

	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

	tk2dSpriteAnimationClip clip;
	bool playing;
	int frame = -1;
	float clipTime;
	bool begun;		// the first Update since Play has run
	int lastStep;	// absolute frame step last entered, counting past the end
	int playCount;	// bumped by every Play, so a handler's Play ends the old clip's Update

	public tk2dSpriteAnimationClip CurrentClip { get { return clip; } }
	public bool Playing { get { return playing; } }

	// The frame last entered; -1 from a Play until the next Update.

	tk2dSpriteAnimationClip defaultClip()
	{
		if (Library != null && Library.clips != null && DefaultClipId >= 0 && DefaultClipId < Library.clips.Length) return Library.clips[DefaultClipId];
		return null;
	}

	public void Play() { play(defaultClip(), 0f, "default clip " + DefaultClipId); }

	public void Play(string name)
	{
		play(Library != null ? Library.GetClipByName(name) : null, 0f, "clip " + name);
	}

	public void PlayFrom(float clipStartTime)
	{
		play(clip != null ? clip : defaultClip(), clipStartTime, "default clip " + DefaultClipId);
	}

	void play(tk2dSpriteAnimationClip toPlay, float startTime, string what)
	{
		if (toPlay == null)
		{
			Debug.LogError("tk2dSpriteAnimator on " + name + ": no " + what);
			return;
		}
		playCount++;
		clip = toPlay;
		clipTime = startTime;
		playing = true;
		begun = false;
		frame = -1;
		lastStep = Math.Max(stepAt(startTime), 0) - 1;
	}

	static int frameCount(tk2dSpriteAnimationClip c) { return c.frames == null || c.frames.Length == 0 ? 1 : c.frames.Length; }

	// The small bias keeps float sums such as 3 * (1/30f) * 30 from landing just below a step.
	int stepAt(float time) { return (int)Math.Floor(time * clip.fps + 1e-3); }

	void Update()
	{
		if (!playing) return;
		if (begun) clipTime += Time.deltaTime;
		begun = true;
		int count = frameCount(clip);
		int target = stepAt(clipTime);
		int started = playCount;
		while (lastStep < target)
		{
			lastStep++;
			if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && lastStep >= count)
			{
				playing = false;
				if (AnimationCompleted != null) AnimationCompleted(this, clip);
				return;
			}
			enter(lastStep % count);
			if (started != playCount || this == null || !enabled || !gameObject.activeInHierarchy) return;
		}
		// A looping clip drops whole cycles so its time stays small.
		if (lastStep >= count)
		{
			int cycles = lastStep / count;
			lastStep -= cycles * count;
			clipTime -= cycles * count / clip.fps;
		}
	}

	void enter(int index)
	{
		frame = index;
		if (clip.frames == null || index >= clip.frames.Length) return;
		tk2dSpriteAnimationFrame f = clip.frames[index];
		if (f == null) return;
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		if (sprite != null) sprite.spriteId = f.spriteId;
		if (f.triggerEvent && AnimationEventTriggered != null) AnimationEventTriggered(this, clip, index);
	}
}
