// Stand-in for I2 Localization: Get reads the game's English terms from the resource "I2Languages" (a flat JSON object).
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace I2.Loc
{
	public static class ScriptLocalization
	{
		static Dictionary<string, string> terms;

		public static string Get(string term)
		{
			if (terms == null)
			{
				TextAsset asset = Resources.Load<TextAsset>("I2Languages");
				if (asset == null)
				{
					Debug.LogWarning("[I2] resource I2Languages is missing");
				}
				terms = asset != null ? JsonSerializer.Deserialize<Dictionary<string, string>>(asset.text) : new Dictionary<string, string>();
			}
			return term != null && terms.TryGetValue(term, out string text) ? text : term;
		}
	}
}
