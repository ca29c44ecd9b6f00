public static class ConfigPrefsController
{
	public static float[] cardsEffectBronze = { 10f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 10f };
	public static float[] cardsEffectSilver = { 20f, 10f, 10f, 10f, 10f, 10f, 10f, 10f, 10f, 20f };
	public static float[] cardsEffectGold = { 35f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 35f };

	public static int challengeLives = 3;
	public static int heroesMaxLevel = 10;
	public static int rewardWavesGems = 50;

	public static int[] storePriceChest = { 50, 150, 400 };
	public static int[] storePriceHero = { 250, 500, 900 };
	public static int[] storePriceMercenary = { 300, 600, 1000 };
	public static float[] storeRequirementMercenary = { 0f, 25f, 50f };

	public static int GetHeroPrice(int heroIndex)
	{
		return 100 * (PlayerPrefsController.heroeLvl[heroIndex] + 1);
	}

	public static float GetUnitsRomanHeroHealth(int baseValue, int level)
	{
		return Grow(baseValue, level, 0.15f);
	}

	public static float GetUnitsRomanHeroAttack(int baseValue, int level)
	{
		return Grow(baseValue, level, 0.1f);
	}

	public static float GetUnitsRomanHeroRangedAttack(int baseValue, int level)
	{
		return Grow(baseValue, level, 0.1f);
	}

	public static float GetUnitsRomanHeroDefence(int baseValue, int level)
	{
		return Grow(baseValue, level, 0.05f);
	}

	private static float Grow(int baseValue, int level, float ratePerLevel)
	{
		return baseValue * (1f + ratePerLevel * (level > 1 ? level - 1 : 0));
	}
}
