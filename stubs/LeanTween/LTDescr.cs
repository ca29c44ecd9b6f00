// Replacement for LeanTween: one running tween, with the setters the game chains on it.
using System;
using UnityEngine;

public class LTDescr
{
	internal readonly GameObject target;
	internal bool ignoreTimeScale;
	internal Action<Color> onUpdate;
	readonly Func<Action<float>> begin;
	Action<float> apply;
	Action onComplete;
	LeanTweenType ease;
	float time, delay, elapsed;
	int loops;

	internal LTDescr(GameObject target, float time, Func<Action<float>> begin)
	{
		this.target = target;
		this.time = time;
		this.begin = begin;
	}

	public LTDescr setEase(LeanTweenType ease)
	{
		this.ease = ease;
		return this;
	}

	public LTDescr setIgnoreTimeScale(bool ignore)
	{
		ignoreTimeScale = ignore;
		return this;
	}

	public LTDescr setOnComplete(Action action)
	{
		onComplete = action;
		return this;
	}

	public LTDescr setOnUpdate(Action<Color> action)
	{
		onUpdate = action;
		return this;
	}

	public LTDescr setLoopPingPong()
	{
		loops = -1;
		return this;
	}

	public LTDescr setLoopPingPong(int cycles)
	{
		loops = cycles;
		return this;
	}

	public LTDescr setDelay(float seconds)
	{
		delay = seconds;
		return this;
	}

	internal bool Step(float dt)
	{
		if (target is object && target == null)
		{
			return true;
		}
		delay -= dt;
		if (delay > 0f)
		{
			return false;
		}
		elapsed -= delay;
		delay = 0f;
		apply ??= begin?.Invoke();
		float legs = loops < 0 ? float.PositiveInfinity : loops == 0 ? 1f : 2f * loops;
		float p = time > 0f ? Math.Min(elapsed / time, legs) : legs;
		float f = p % 2f;
		apply?.Invoke(Ease(f > 1f ? 2f - f : f));
		if (p < legs)
		{
			return false;
		}
		onComplete?.Invoke();
		return true;
	}

	float Ease(float t)
	{
		if (t <= 0f || t >= 1f)
		{
			return t <= 0f ? 0f : 1f;
		}
		const float c4 = 2f * MathF.PI / 3f;
		return ease switch
		{
			LeanTweenType.easeOutSine => MathF.Sin(t * MathF.PI / 2f),
			LeanTweenType.easeInOutSine => (1f - MathF.Cos(t * MathF.PI)) / 2f,
			LeanTweenType.easeInElastic => -MathF.Pow(2f, 10f * t - 10f) * MathF.Sin((10f * t - 10.75f) * c4),
			LeanTweenType.easeOutElastic => MathF.Pow(2f, -10f * t) * MathF.Sin((10f * t - 0.75f) * c4) + 1f,
			_ => t
		};
	}
}
