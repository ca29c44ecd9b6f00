using System;
using System.Collections.Generic;
using UnityEngine;

public class StationInjector
{
	public static readonly StationInjector the = new StationInjector();

	private readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();
	private readonly Dictionary<Type, List<Action<object>>> waiting = new Dictionary<Type, List<Action<object>>>();

	public void SetObject<T>(T instance)
	{
		instances[typeof(T)] = instance;
		List<Action<object>> callbacks;
		if (waiting.TryGetValue(typeof(T), out callbacks))
		{
			waiting.Remove(typeof(T));
			foreach (Action<object> callback in callbacks)
			{
				callback(instance);
			}
		}
	}

	public T InjectInstance<T>()
	{
		return (T)Find(typeof(T));
	}

	public bool HasInstance<T>()
	{
		return Find(typeof(T)) != null;
	}

	public void RemoveObject<T>(bool warn = true)
	{
		if (!instances.Remove(typeof(T)) && warn)
		{
			Debug.LogWarning("StationInjector: no instance of " + typeof(T).Name + " to remove");
		}
	}

	public void TryOrDelegateInjection<T>(Action<object> callback)
	{
		object instance = Find(typeof(T));
		if (instance != null)
		{
			callback(instance);
			return;
		}
		List<Action<object>> callbacks;
		if (!waiting.TryGetValue(typeof(T), out callbacks))
		{
			waiting[typeof(T)] = callbacks = new List<Action<object>>();
		}
		callbacks.Add(callback);
	}

	private object Find(Type type)
	{
		object instance;
		if (!instances.TryGetValue(type, out instance) || (instance is UnityEngine.Object && (instance as UnityEngine.Object) == null))
		{
			return null;
		}
		return instance;
	}
}
