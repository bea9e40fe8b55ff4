// Small working replacement for the LeanTween and iTween plug-ins: each tween moves a value of a GameObject's
// transform frame by frame over its time, after its delay, then calls its completion.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// This enum holds only easeInOutQuad, whereas LeanTween's LeanTweenType lists many easing curves.
/// </summary>
public enum LeanTweenType
{
	easeInOutQuad
}

/// <summary>
/// Only three ease types exist here, whereas iTween offers many more.
/// </summary>
public enum EaseType
{
	linear,
	easeOutExpo,
	easeInBounce
}

/// <summary>LeanTween's tween descriptor, which iTweenExtensions uses for its tweens too.</summary>
public class LTDescr
{
	internal GameObject target;
	internal Func<Vector3> get;
	internal Action<Vector3> set;
	internal Vector3 from, to;
	internal float time, delay, elapsed = -1;
	internal Func<float, float> ease = t => t;
	Action<object> onComplete;

	/// <summary>Nothing cancels tweens by id, so the id is not kept.</summary>
	public LTDescr setId (int id)
	{
		return this;
	}

	public LTDescr setDelay (float delay)
	{
		this.delay = delay;
		return this;
	}

	public LTDescr setEase (LeanTweenType type)
	{
		// The type argument is ignored: every call sets the in-out quad curve, whereas LeanTween
		// picks the curve by the type given.
		ease = t => t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
		return this;
	}

	public LTDescr setOnComplete (Action<object> onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	/// <summary>Advances the tweens of a list by a frame and drops those that are done or whose object is gone.</summary>
	internal static void Play (List<LTDescr> tweens)
	{
		foreach (LTDescr t in tweens.ToList ()) {
			if (!t.target || t.Advance ()) {
				tweens.Remove (t);
			}
		}
	}

	bool Advance ()
	{
		if (delay > 0) {
			delay -= Time.deltaTime;
			return false;
		}
		if (elapsed < 0) {
			from = get ();
			elapsed = 0;
		}
		elapsed += Time.deltaTime;
		float ratio = time <= 0 ? 1 : Math.Min (1, elapsed / time);
		set (Vector3.Lerp (from, to, ease (ratio)));
		if (ratio < 1) {
			return false;
		}
		if (onComplete != null) {
			onComplete (null);
		}
		return true;
	}
}

public static class LeanTween
{
	static List<LTDescr> tweens = new List<LTDescr> ();

	static LeanTween ()
	{
		Engine.Updating += () => LTDescr.Play (tweens);
	}

	static LTDescr Move (GameObject go, Vector3 to, float time, Func<Vector3, Vector3, Vector3> apply)
	{
		Transform t = go.transform;
		var tween = new LTDescr { target = go, to = to, time = time, get = () => t.localPosition, set = v => t.localPosition = apply (t.localPosition, v) };
		tweens.Add (tween);
		return tween;
	}

	public static LTDescr moveLocalX (GameObject go, float to, float time)
	{
		return Move (go, new Vector3 (to, 0, 0), time, (p, v) => new Vector3 (v.x, p.y, p.z));
	}

	public static LTDescr moveLocalY (GameObject go, float to, float time)
	{
		return Move (go, new Vector3 (0, to, 0), time, (p, v) => new Vector3 (p.x, v.y, p.z));
	}

	public static LTDescr moveLocalZ (GameObject go, float to, float time)
	{
		return Move (go, new Vector3 (0, 0, to), time, (p, v) => new Vector3 (p.x, p.y, v.z));
	}

	public static LTDescr moveLocal (GameObject go, Vector3 to, float time)
	{
		return Move (go, to, time, (p, v) => v);
	}

	public static void cancelAll ()
	{
		tweens.Clear ();
	}
}

public static class iTweenExtensions
{
	static List<LTDescr> tweens = new List<LTDescr> ();

	static iTweenExtensions ()
	{
		Engine.Updating += () => LTDescr.Play (tweens);
	}

	static void Tween (GameObject go, Vector3 to, float time, float delay, EaseType ease, Func<Vector3> get, Action<Vector3> set)
	{
		if (time <= 0 && delay <= 0) {
			set (to);
			return;
		}
		var tween = new LTDescr { target = go, to = to, time = time, delay = delay, get = get, set = set };
		if (ease == EaseType.easeOutExpo) {
			tween.ease = t => t >= 1 ? 1 : 1 - (float)Math.Pow (2, -10 * t);
		} else if (ease == EaseType.easeInBounce) {
			tween.ease = t => 1 - Bounce (1 - t);
		}
		tweens.Add (tween);
	}

	static float Bounce (float t)
	{
		if (t < 1 / 2.75f) {
			return 7.5625f * t * t;
		} else if (t < 2 / 2.75f) {
			return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
		} else if (t < 2.5f / 2.75f) {
			return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
		}
		return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
	}

	public static void RotateTo (this GameObject go, Vector3 rotation, float time, float delay, EaseType ease = EaseType.linear)
	{
		Transform t = go.transform;
		Tween (go, rotation, time, delay, ease, () => t.eulerAngles, v => t.eulerAngles = v);
	}

	public static void MoveTo (this GameObject go, Vector3 position, float time, float delay, EaseType ease = EaseType.linear)
	{
		Transform t = go.transform;
		Tween (go, position, time, delay, ease, () => t.position, v => t.position = v);
	}

	public static void ScaleBy (this GameObject go, Vector3 amount, float time, float delay, EaseType ease = EaseType.linear)
	{
		Transform t = go.transform;
		Tween (go, Vector3.Scale (t.localScale, amount), time, delay, ease, () => t.localScale, v => t.localScale = v);
	}
}
