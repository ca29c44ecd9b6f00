// Replacement for LeanTween: a small working tween engine written from the game's calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static Ticker ticker;

	public static LTDescr move(RectTransform rt, Vector2 to, float time)
	{
		return To(rt.gameObject, time, () => rt.anchoredPosition, v => rt.anchoredPosition = v, to, (a, b, k) => a + (b - a) * k);
	}

	public static LTDescr move(RectTransform rt, Vector3 to, float time)
	{
		return move(rt, new Vector2(to.x, to.y), time);
	}

	public static LTDescr scale(RectTransform rt, Vector3 to, float time)
	{
		return scale(rt.gameObject, to, time);
	}

	public static LTDescr scale(GameObject go, Vector3 to, float time)
	{
		Transform t = go.transform;
		return To(go, time, () => t.localScale, v => t.localScale = v, to, (a, b, k) => a + (b - a) * k);
	}

	public static LTDescr color(RectTransform rt, Color to, float time)
	{
		return color(rt.gameObject, to, time);
	}

	public static LTDescr color(GameObject go, Color to, float time)
	{
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
		Image image = go.GetComponent<Image>();
		return To(go, time, () => sprite != null ? sprite.color : image.color, c =>
		{
			if (sprite != null)
			{
				sprite.color = c;
			}
			else
			{
				image.color = c;
			}
		}, to, Color.LerpUnclamped);
	}

	public static LTDescr value(GameObject go, Color from, Color to, float time)
	{
		LTDescr d = null;
		return d = To(go, time, () => from, c => d.onUpdate?.Invoke(c), to, Color.LerpUnclamped);
	}

	public static LTDescr value(GameObject go, Action<Color> onUpdate, Color from, Color to, float time)
	{
		return value(go, from, to, time).setOnUpdate(onUpdate);
	}

	public static LTDescr rotateAround(RectTransform rt, Vector3 axis, float degrees, float time)
	{
		return Add(rt.gameObject, time, () =>
		{
			Quaternion from = rt.localRotation;
			return k => rt.localRotation = from * Quaternion.AngleAxis(degrees * k, axis);
		});
	}

	public static LTDescr delayedCall(float delay, Action callback)
	{
		return Add(null, delay, null).setOnComplete(callback);
	}

	public static void cancel(GameObject go)
	{
		tweens.RemoveAll(d => ReferenceEquals(d.target, go));
	}

	static LTDescr To<T>(GameObject target, float time, Func<T> get, Action<T> set, T to, Func<T, T, float, T> lerp)
	{
		return Add(target, time, () =>
		{
			T from = get();
			return k => set(k == 1f ? to : lerp(from, to, k));
		});
	}

	static LTDescr Add(GameObject target, float time, Func<Action<float>> begin)
	{
		if (ticker == null)
		{
			GameObject host = new GameObject("~LeanTween");
			UnityEngine.Object.DontDestroyOnLoad(host);
			ticker = host.AddComponent<Ticker>();
		}
		LTDescr d = new LTDescr(target, time, begin);
		tweens.Add(d);
		return d;
	}

	class Ticker : MonoBehaviour
	{
		void Update()
		{
			foreach (LTDescr d in tweens.ToArray())
			{
				if (!tweens.Contains(d))
				{
					continue;
				}
				bool done;
				try
				{
					done = d.Step(d.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
				}
				catch (Exception e)
				{
					Host.LogException(e);
					done = true;
				}
				if (done)
				{
					tweens.Remove(d);
				}
			}
		}

		void OnDestroy()
		{
			tweens.Clear();
		}
	}
}
