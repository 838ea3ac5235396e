// A small working replacement of the LeanTween tweening library (not the library): delayed calls and
// tweens of scale, position y and z rotation, ticked each frame by a hidden object kept across loads.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This stub has only three ease curves, where LeanTween's LeanTweenType also offers easeInQuad,
/// easeOutBack and many others.
/// </summary>
public enum LeanTweenType { linear, easeOutElastic, easeInOutExpo }

/// <summary>One delayed call or tween; setEase picks its curve.</summary>
public class LTDescr
{
	internal GameObject gameObject;
	internal float duration, passed;
	internal Action<float> apply;
	internal Action onComplete;
	internal LeanTweenType ease;

	public LTDescr setEase(LeanTweenType type)
	{
		ease = type;
		return this;
	}

	/// <summary>Advances by dt; true once finished.</summary>
	internal bool Tick(float dt)
	{
		passed += dt;
		bool done = passed >= duration - 1e-4f;
		if (apply != null)
			apply(Ease(done ? 1 : passed / duration));
		if (done && onComplete != null)
			onComplete();
		return done;
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case LeanTweenType.easeOutElastic:
				return t <= 0 || t >= 1 ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * 2 * Math.PI / 3) + 1);
			case LeanTweenType.easeInOutExpo:
				if (t <= 0 || t >= 1)
					return t;
				return (float)(t < 0.5 ? Math.Pow(2, 20 * t - 10) / 2 : (2 - Math.Pow(2, -20 * t + 10)) / 2);
			default:
				return t;
		}
	}
}

public class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static GameObject ticker;

	class Ticker : MonoBehaviour
	{
		void Update()
		{
			foreach (LTDescr d in tweens.ToArray())
				if (tweens.Contains(d) && (!d.gameObject || d.Tick(Time.deltaTime)))
					tweens.Remove(d);
		}
	}

	static LTDescr Add(GameObject go, float time, Action<float> apply, Action onComplete)
	{
		if (!ticker)
		{
			tweens.Clear();
			ticker = new GameObject("~LeanTween");
			ticker.AddComponent<Ticker>();
			UnityEngine.Object.DontDestroyOnLoad(ticker);
		}
		LTDescr d = new LTDescr { gameObject = go, duration = time, apply = apply, onComplete = onComplete };
		tweens.Add(d);
		return d;
	}

	public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
	{
		return Add(gameObject, delayTime, null, callback);
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		Vector3 from = t.localScale;
		return Add(gameObject, time, k => t.localScale = from + (to - from) * k, null);
	}

	public static LTDescr moveY(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		float from = t.position.y;
		return Add(gameObject, time, k => t.position = new Vector3(t.position.x, from + (to - from) * k, t.position.z), null);
	}

	public static LTDescr rotateZ(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		Vector3 from = t.rotation.eulerAngles;
		return Add(gameObject, time, k => t.rotation = Quaternion.Euler(new Vector3(from.x, from.y, from.z + (to - from.z) * k)), null);
	}

	/// <summary>Drops the object's pending tweens and calls.</summary>
	public static void cancel(GameObject gameObject)
	{
		tweens.RemoveAll(d => ReferenceEquals(d.gameObject, gameObject));
	}
}
