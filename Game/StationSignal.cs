using System;
using System.Collections.Generic;
using UnityEngine;

public class StationSignal
{
	private readonly List<Action> callbacks = new List<Action>();
	private readonly List<Action> singleCallbacks = new List<Action>();

	public void AddCallback(Action callback)
	{
		callbacks.Add(callback);
	}

	public void AddSingleCallback(Action callback)
	{
		callbacks.Add(callback);
		singleCallbacks.Add(callback);
	}

	public void RemoveCallback(Action callback, bool warn = true)
	{
		singleCallbacks.Remove(callback);
		if (!callbacks.Remove(callback) && warn)
		{
			Debug.LogWarning("StationSignal: callback not found");
		}
	}

	public bool HasCallback(Action callback)
	{
		return callbacks.Contains(callback);
	}

	public void Dispatch()
	{
		foreach (Action callback in callbacks.ToArray())
		{
			if (!callbacks.Contains(callback))
			{
				continue;
			}
			if (singleCallbacks.Remove(callback))
			{
				callbacks.Remove(callback);
			}
			callback();
		}
	}
}
