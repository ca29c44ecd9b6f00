// Stand-in for Unity's Instantiate: clones a hierarchy with fresh component instances, copies serialized fields and points references into the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Instantiate(Object original, Transform parent)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			if (original is ScriptableObject asset)
			{
				Object copy = (Object)Activator.CreateInstance(asset.GetType());
				Copy(asset, copy, new Dictionary<Object, Object>());
				copy.name = asset.name + "(Clone)";
				return copy;
			}
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, map);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					Copy(pair.Key, pair.Value, map);
				}
			}
			if (parent != null)
			{
				clone.transform.SetParent(parent, false);
			}
			foreach (Object made in map.Values)
			{
				if (made is GameObject go)
				{
					Host.Register(go);
				}
			}
			Host.WakeHierarchy(clone);
			return original is GameObject ? clone : map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(source.name, false);
			clone.tag = source.tag;
			clone.layer = source.layer;
			if (!source.activeSelf)
			{
				clone.SetActive(false);
			}
			RectTransform from = (RectTransform)source.transform;
			RectTransform to = (RectTransform)clone.transform;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			to.sizeDelta = from.sizeDelta;
			map[source] = clone;
			map[from] = to;
			foreach (Component component in source.components.Skip(1))
			{
				map[component] = clone.Attach((Component)Activator.CreateInstance(component.GetType()));
			}
			foreach (Transform child in from.children)
			{
				CloneTree(child.gameObject, map).transform.SetParent(to, false);
			}
			return clone;
		}

		static bool Serialized(FieldInfo field)
		{
			if (field.IsStatic || field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute)))
			{
				return false;
			}
			bool engineType = field.DeclaringType.Assembly == typeof(Object).Assembly;
			return (engineType || field.IsPublic || field.IsDefined(typeof(SerializeField))) && Serializable(field.FieldType);
		}

		static bool Serializable(Type type)
		{
			if (type.IsArray)
			{
				return Serializable(type.GetElementType());
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return Serializable(type.GetGenericArguments()[0]);
			}
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
				|| type.IsValueType && type.Assembly == typeof(Object).Assembly || type.IsDefined(typeof(SerializableAttribute), false) && !type.IsGenericType;
		}

		static void Copy(object source, object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(Fields))
				{
					if (Serialized(field))
					{
						field.SetValue(target, CloneValue(field.GetValue(source), map));
					}
				}
			}
			if (source is Behaviour behaviour)
			{
				((Behaviour)target).enabled = behaviour.enabled;
			}
		}

		static object CloneValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType)
			{
				return value;
			}
			if (value is Object reference)
			{
				Object mapped;
				return map.TryGetValue(reference, out mapped) ? mapped : reference;
			}
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(CloneValue(array.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList list)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					copy.Add(CloneValue(item, map));
				}
				return copy;
			}
			object instance = Activator.CreateInstance(value.GetType());
			Copy(value, instance, map);
			return instance;
		}
	}
}
