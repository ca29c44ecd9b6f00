// Stand-in for Unity's Resources: prefabs and ScriptableObjects read from the game's Resources/*.json, kept as inactive templates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		public static string RootPath = Path.Combine(AppContext.BaseDirectory, "Resources");

		internal static void Clear()
		{
			loaded.Clear();
		}

		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) == typeof(TextAsset))
			{
				string file = Path.Combine(RootPath, path + ".json");
				return File.Exists(file) ? (T)(Object)new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } : null;
			}
			return Load(path) as T;
		}

		public static Object Load(string path)
		{
			Object asset;
			if (loaded.TryGetValue(path, out asset))
			{
				return asset;
			}
			string file = Path.Combine(RootPath, path + ".json");
			if (!File.Exists(file))
			{
				return null;
			}
			using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(file)))
			{
				JsonElement root = document.RootElement;
				string name = Path.GetFileName(path);
				bool prefab = !root.TryGetProperty("type", out JsonElement typeName) || root.TryGetProperty("components", out _);
				if (prefab)
				{
					GameObject go = Build(root, name, null);
					loaded[path] = go;
					Fill(root, go, go);
					asset = go;
				}
				else
				{
					asset = (Object)Activator.CreateInstance(FindType(typeName.GetString()));
					asset.name = name;
					loaded[path] = asset;
					SetMembers(asset, root, null);
				}
			}
			return asset;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation { progressValue = 1f };
		}

		internal static Type FindType(string name)
		{
			Type type;
			if (!types.TryGetValue(name, out type))
			{
				type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
					.Where(t => typeof(Object).IsAssignableFrom(t) && (t.FullName == name || t.Name == name))
					.OrderBy(t => t.FullName == name ? 0 : 1).FirstOrDefault();
				types[name] = type ?? throw new InvalidOperationException("Resources: unknown type " + name);
			}
			return type;
		}

		static GameObject Build(JsonElement element, string defaultName, Transform parent)
		{
			GameObject go = new GameObject(element.TryGetProperty("name", out JsonElement name) ? name.GetString() : defaultName, true);
			if (parent != null)
			{
				go.transform.SetParent(parent, false);
			}
			if (element.TryGetProperty("tag", out JsonElement tag))
			{
				go.tag = tag.GetString();
			}
			if (element.TryGetProperty("layer", out JsonElement layer))
			{
				go.layer = layer.GetInt32();
			}
			if (element.TryGetProperty("active", out JsonElement active) && !active.GetBoolean())
			{
				go.SetActive(false);
			}
			if (element.TryGetProperty("components", out JsonElement components))
			{
				foreach (JsonElement component in components.EnumerateArray())
				{
					go.Attach((Component)Activator.CreateInstance(FindType(component.GetProperty("type").GetString())));
				}
			}
			if (element.TryGetProperty("children", out JsonElement children))
			{
				foreach (JsonElement child in children.EnumerateArray())
				{
					Build(child, "GameObject", go.transform);
				}
			}
			return go;
		}

		static void Fill(JsonElement element, GameObject go, GameObject root)
		{
			if (element.TryGetProperty("transform", out JsonElement transform))
			{
				SetMembers(go.transform, transform, root);
			}
			if (element.TryGetProperty("components", out JsonElement components))
			{
				int index = 1;
				foreach (JsonElement component in components.EnumerateArray())
				{
					SetMembers(go.components[index++], component, root);
				}
			}
			if (element.TryGetProperty("children", out JsonElement children))
			{
				int index = 0;
				foreach (JsonElement child in children.EnumerateArray())
				{
					Fill(child, go.transform.GetChild(index++).gameObject, root);
				}
			}
		}

		static void SetMembers(object target, JsonElement element, GameObject root)
		{
			foreach (JsonProperty property in element.EnumerateObject())
			{
				if (property.Name == "type")
				{
					continue;
				}
				FieldInfo field = null;
				for (Type t = target.GetType(); t != null && field == null; t = t.BaseType)
				{
					field = t.GetField(property.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				}
				if (field != null)
				{
					field.SetValue(target, Convert(property.Value, field.FieldType, root));
					continue;
				}
				PropertyInfo member = target.GetType().GetProperty(property.Name)
					?? throw new InvalidOperationException("Resources: " + target.GetType().Name + " has no member " + property.Name);
				member.SetValue(target, Convert(property.Value, member.PropertyType, root));
			}
		}

		static object Convert(JsonElement value, Type type, GameObject root)
		{
			if (value.ValueKind == JsonValueKind.Null)
			{
				return null;
			}
			if (value.ValueKind == JsonValueKind.String)
			{
				string text = value.GetString();
				if (type == typeof(string))
				{
					return text;
				}
				if (type.IsEnum)
				{
					return Enum.Parse(type, text);
				}
				if (text.StartsWith("#"))
				{
					Transform found = text == "#" ? root.transform : root.transform.Find(text.Substring(1));
					if (found == null)
					{
						throw new InvalidOperationException("Resources: no " + text + " in " + root.name);
					}
					return Pick(found.gameObject, type);
				}
				if (text.StartsWith("@"))
				{
					Object asset = Load(text.Substring(1));
					return asset is GameObject go ? Pick(go, type) : asset;
				}
				Object placeholder = (Object)Activator.CreateInstance(type);
				placeholder.name = text;
				return placeholder;
			}
			if (value.ValueKind == JsonValueKind.Array)
			{
				float[] numbers = value.EnumerateArray().All(v => v.ValueKind == JsonValueKind.Number) ? value.EnumerateArray().Select(v => v.GetSingle()).ToArray() : null;
				float At(int i) => i < numbers.Length ? numbers[i] : 0f;
				if (type == typeof(Vector2))
				{
					return new Vector2(At(0), At(1));
				}
				if (type == typeof(Vector3))
				{
					return new Vector3(At(0), At(1), At(2));
				}
				if (type == typeof(Quaternion))
				{
					return Quaternion.Euler(At(0), At(1), At(2));
				}
				if (type == typeof(Color))
				{
					return new Color(At(0), At(1), At(2), numbers.Length > 3 ? numbers[3] : 1f);
				}
				Type elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				object[] items = value.EnumerateArray().Select(v => Convert(v, elementType, root)).ToArray();
				Array array = Array.CreateInstance(elementType, items.Length);
				Array.Copy(items, array, items.Length);
				return type.IsArray ? array : Activator.CreateInstance(type, array);
			}
			if (value.ValueKind == JsonValueKind.Object)
			{
				object instance = Activator.CreateInstance(type);
				SetMembers(instance, value, root);
				return instance;
			}
			if (type == typeof(LayerMask))
			{
				return (LayerMask)value.GetInt32();
			}
			if (type == typeof(bool))
			{
				return value.GetBoolean();
			}
			if (type.IsEnum)
			{
				return Enum.ToObject(type, value.GetInt32());
			}
			return System.Convert.ChangeType(value.GetDouble(), type);
		}

		static object Pick(GameObject go, Type type)
		{
			if (type == typeof(GameObject) || type == typeof(Object))
			{
				return go;
			}
			return go.GetComponent(type) ?? throw new InvalidOperationException("Resources: " + go.name + " has no " + type.Name);
		}
	}

	public class AsyncOperation
	{
		internal float progressValue = 0.9f;
		public bool allowSceneActivation = true;
		internal string sceneName;

		public float progress
		{
			get { return progressValue; }
		}
	}
}
