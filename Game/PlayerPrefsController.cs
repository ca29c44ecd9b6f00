using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class PlayerPrefsController
{
	public static int[] heroeLvl;
	public static int[] UnitsTechSpear;
	public static int[] UnitsTechMounted;
	public static int[] UnitsTechRanged;
	public static bool[] UnitsTechMercenary;
	public static bool[] tutorialSteps;
	public static List<CardEffect> cardEffectArray;
	public static List<CardGrade> cardGradeArray;
	public static CardEffect[] cardEffectActivated;
	public static CardGrade[] cardGradeActivated;

	static PlayerPrefsController()
	{
		Load();
	}

	public static int playerGems
	{
		get { return PlayerPrefs.GetInt("playerGems", 0); }
		set { PlayerPrefs.SetInt("playerGems", value); }
	}

	public static int playerWave
	{
		get { return PlayerPrefs.GetInt("playerwave", 0); }
	}

	public static int WallLvl
	{
		get { return PlayerPrefs.GetInt("WallLvl", 1); }
		set { PlayerPrefs.SetInt("WallLvl", value); }
	}

	public static bool isSfx
	{
		get { return PlayerPrefs.GetInt("isSfx", 1) == 1; }
		set { PlayerPrefs.SetInt("isSfx", value ? 1 : 0); }
	}

	public static void Load()
	{
		heroeLvl = LoadInts("heroeLvl", 3);
		UnitsTechSpear = LoadInts("UnitsTechSpear", 3);
		UnitsTechMounted = LoadInts("UnitsTechMounted", 3);
		UnitsTechRanged = LoadInts("UnitsTechRanged", 3);
		UnitsTechMercenary = Array.ConvertAll(LoadInts("UnitsTechMercenary", 3), v => v != 0);
		tutorialSteps = Array.ConvertAll(LoadInts("tutorialSteps", 28), v => v != 0);
		cardEffectArray = LoadList("cardEffectArray").ConvertAll(v => (CardEffect)v);
		cardGradeArray = LoadList("cardGradeArray").ConvertAll(v => (CardGrade)v);
		cardEffectActivated = new CardEffect[3];
		cardGradeActivated = new CardGrade[3];
	}

	public static void SaveCards()
	{
		Save("cardEffectArray", cardEffectArray);
		Save("cardGradeArray", cardGradeArray);
		PlayerPrefs.Save();
	}

	public static void SaveJustCharacters()
	{
		Save("heroeLvl", heroeLvl);
		Save("UnitsTechMercenary", UnitsTechMercenary);
		PlayerPrefs.Save();
	}

	public static float GetEmpireCompleted()
	{
		return PlayerPrefs.GetFloat("empireCompleted", 0f);
	}

	private static List<int> LoadList(string key)
	{
		List<int> values = new List<int>();
		foreach (string part in PlayerPrefs.GetString(key, "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			values.Add(int.Parse(part));
		}
		return values;
	}

	private static int[] LoadInts(string key, int length)
	{
		List<int> values = LoadList(key);
		while (values.Count < length)
		{
			values.Add(0);
		}
		return values.GetRange(0, length).ToArray();
	}

	private static void Save(string key, IEnumerable values)
	{
		List<int> numbers = new List<int>();
		foreach (object value in values)
		{
			numbers.Add(Convert.ToInt32(value));
		}
		PlayerPrefs.SetString(key, string.Join(",", numbers));
	}
}
