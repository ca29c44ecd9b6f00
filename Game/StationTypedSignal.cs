using System;
using System.Collections.Generic;
using UnityEngine;

public class StationTypedSignal<T>
{
	private readonly List<Action<T>> callbacks = new List<Action<T>>();

	public void AddCallback(Action<T> callback)
	{
		callbacks.Add(callback);
	}

	public void RemoveCallback(Action<T> callback, bool warn = true)
	{
		if (!callbacks.Remove(callback) && warn)
		{
			Debug.LogWarning("StationTypedSignal: callback not found");
		}
	}

	public void Dispatch(T value)
	{
		foreach (Action<T> callback in callbacks.ToArray())
		{
			if (callbacks.Contains(callback))
			{
				callback(value);
			}
		}
	}
}
