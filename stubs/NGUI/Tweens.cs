// Stand-in for NGUI's tweens (UITweener, TweenScale, TweenPosition, TweenAlpha, TweenColor, EventDelegate):
// written from the game's calls. An enabled tween runs from `from` to `to` over `duration` seconds of the
// engine's frames, applies its value, then disables itself and calls its on-finished callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public Action callback;
	public EventDelegate(Action callback) { this.callback = callback; }
	public void Execute() { if (callback != null) callback(); }
	public static void Add(List<EventDelegate> list, Action callback) { list.Add(new EventDelegate(callback)); }
}

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }

	public Method method = Method.Linear;
	public float duration = 0.3f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	private float _factor;

	public void ResetToBeginning()
	{
		_factor = 0;
		apply(0);
	}

	void Update()
	{
		_factor = duration <= 0 ? 1 : Mathf.Clamp01(_factor + Time.deltaTime / duration);
		apply(_factor);
		if (_factor < 1) return;
		enabled = false;
		foreach (EventDelegate d in onFinished.ToArray()) d.Execute();
	}

	protected abstract void apply(float factor);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	protected override void apply(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	protected override void apply(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	public float value;
	protected override void apply(float factor) { value = Mathf.Lerp(from, to, factor); }
}

public class TweenColor : UITweener
{
	// A colour tween is a flash the player sees (a price label too low, for instance); not when it is
	// first put on its label.
	private bool _isAdded;
	void OnEnable()
	{
		if (_isAdded) StandIn.Engine.onShow(this, "flashing");
		_isAdded = true;
	}

	public Color from = Color.white;
	public Color to = Color.white;
	public Color value;
	protected override void apply(float factor) { value = Color.Lerp(from, to, factor); }
}
