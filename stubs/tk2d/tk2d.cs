// Stand-in for 2D Toolkit (tk2dSprite, tk2dSpriteAnimator, tk2dSpriteAnimationClip, tk2dSpriteAnimationFrame,
// tk2dCamera), a renderer: nothing is drawn. Written from the game's calls. Play(clip) runs the clip for a
// short fixed time of the engine's frames and then fires AnimationCompleted, since the game's flow waits
// on it. The clips carry no frame events, so AnimationEventTriggered is kept but never fired.
using System;
using UnityEngine;
using StandIn;

public class tk2dSprite : MonoBehaviour
{
	public string spriteName = "";
	public int SortingOrder;
	public void SetSprite(string name)
	{
		if (spriteName == name) return;
		spriteName = name;
		Engine.onShow(this, name);
	}
}

public class tk2dSpriteAnimationFrame
{
	public int eventInt;
}

public class tk2dSpriteAnimationClip
{
	public string name;
	public tk2dSpriteAnimationFrame[] frames = { new tk2dSpriteAnimationFrame() };
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public const float CLIP_TIME = 0.5f;

	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
	private tk2dSpriteAnimationClip _clip;
	private float _time;

	public void Play(string name)
	{
		// Any name plays here, while tk2d looks the clip up in its library.
		_clip = new tk2dSpriteAnimationClip();
		_clip.name = name;
		_time = 0;
		Engine.onShow(this, name);
	}

	public void Stop() { _clip = null; }

	void Update()
	{
		if (_clip == null) return;
		_time += Time.deltaTime;
		if (_time < CLIP_TIME) return;
		tk2dSpriteAnimationClip done = _clip;
		_clip = null;
		if (AnimationCompleted != null) AnimationCompleted(this, done);
	}
}

public class tk2dCamera : MonoBehaviour
{
	public float ZoomFactor = 1f;
}
