// Small working replacement for the tween library (LeanTween, LTDescr, LeanTweenType): the tweens
// that src/ starts, advanced each frame by Engine.Step.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only three ease types here; LeanTween's enum has many more.
/// </summary>
public enum LeanTweenType { linear, easeOutQuart, easeOutSine }

public class LTDescr
{
	internal GameObject target;
	internal Func<Action<float>> begin;
	internal Action<float> set;
	internal Action onComplete;
	internal LeanTweenType ease;
	internal float time, delay, passed;
	internal int legs = 1, leg;
	internal bool pingPong, done;

	public LTDescr setEase(LeanTweenType e) { ease = e; return this; }
	/// <summary>There and back n times; forever without n.</summary>
	public LTDescr setLoopPingPong(int loops = -1) { pingPong = true; legs = loops < 0 ? -1 : 2 * loops; return this; }
	public LTDescr setRepeat(int repeat) { legs = repeat; return this; }
	public LTDescr setDelay(float d) { delay = d; return this; }
	public LTDescr setOnComplete(Action a) { onComplete = a; return this; }
}

public static class LeanTween
{
	internal static List<LTDescr> tweens = new List<LTDescr>();

	/// <summary>
	/// Empty in this stub, while LeanTween's init sets up room for that many tweens.
	/// </summary>
	public static void init(int max) { }

	static LTDescr Add(GameObject target, float time, Func<Action<float>> begin)
	{
		var d = new LTDescr { target = target, time = time, begin = begin };
		tweens.Add(d);
		return d;
	}

	public static LTDescr scale(GameObject g, Vector3 to, float time)
	{
		return Add(g, time, () => { var from = g.transform.localScale; return p => g.transform.localScale = Vector3.Lerp(from, to, p); });
	}

	public static LTDescr scale(RectTransform rt, Vector3 to, float time) { return scale(rt.gameObject, to, time); }

	public static LTDescr move(GameObject g, Vector3 to, float time)
	{
		return Add(g, time, () => { var from = g.transform.position; return p => g.transform.position = Vector3.Lerp(from, to, p); });
	}

	public static LTDescr rotateAround(GameObject g, Vector3 axis, float add, float time)
	{
		return Add(g, time, () => { var from = g.transform.eulerAngles; return p => g.transform.eulerAngles = from + axis * (add * p); });
	}

	static LTDescr Fade(Graphic c, float to, float time)
	{
		return Add(c.gameObject, time, () => { float from = c.color.a; return p => { var col = c.color; col.a = from + (to - from) * p; c.color = col; }; });
	}

	/// <summary>Fades the Image on that object.</summary>
	public static LTDescr alpha(RectTransform rt, float to, float time) { return Fade(rt.GetComponent<Image>(), to, time); }

	public static LTDescr alphaText(RectTransform rt, float to, float time) { return Fade(rt.GetComponent<Text>(), to, time); }

	public static void cancel(GameObject g)
	{
		foreach (var d in tweens.FindAll(d => d.target == g)) { d.done = true; tweens.Remove(d); }
	}

	static float Ease(LeanTweenType e, float t)
	{
		switch (e)
		{
			case LeanTweenType.easeOutQuart: return 1 - (float)Math.Pow(1 - t, 4);
			case LeanTweenType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
			default: return t;
		}
	}

	internal static void Update(float dt)
	{
		foreach (var d in tweens.ToArray())
		{
			if (d.done) continue;
			if (d.delay > 0) { d.delay -= dt; continue; }
			if (d.set == null) d.set = d.begin();
			d.passed += dt;
			float t = d.time > 0 ? Mathf.Clamp01(d.passed / d.time) : 1;
			d.set(Ease(d.ease, d.pingPong && d.leg % 2 == 1 ? 1 - t : t));
			if (t < 1) continue;
			d.passed = 0;
			if (++d.leg < d.legs || d.legs < 0) continue;
			d.done = true;
			tweens.Remove(d);
			if (d.onComplete != null) d.onComplete();
		}
	}
}
