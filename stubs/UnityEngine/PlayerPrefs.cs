// Stand-in for Unity's PlayerPrefs: kept in a JSON file whose path the PLAYERPREFS_PATH environment variable sets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;

		static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? Path.Combine(Environment.CurrentDirectory, "PlayerPrefs.json"); }
		}

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
				}
				return values;
			}
		}

		static void Set(string key, object value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			JsonElement value;
			return Values.TryGetValue(key, out value) && value.ValueKind == JsonValueKind.Number ? (int)value.GetDouble() : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			JsonElement value;
			return Values.TryGetValue(key, out value) && value.ValueKind == JsonValueKind.Number ? value.GetSingle() : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			JsonElement value;
			return Values.TryGetValue(key, out value) && value.ValueKind == JsonValueKind.String ? value.GetString() : defaultValue;
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}

		public static void Save()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}

		// Not Unity API: drops the values kept in memory so that the next read comes from the file.
		public static void Reload()
		{
			values = null;
		}
	}
}
