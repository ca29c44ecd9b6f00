public static class AnaliticConstants
{
	public const string analiticBuyChest = "buyChest";
	public const string analiticPurchaseHero = "purchaseHero";
	public const string analiticHireMercenary = "hireMercenary";
	public const string analiticParamCurrentWave = "currentWave";
	public const string analiticParamChestName = "chestName";
	public const string analiticParamHeroName = "heroName";
	public const string analiticParamMercenaryName = "mercenaryName";

	public const string EARN_HARD = "earnHard";
	public const string SPEND_HARD = "spendHard";
	public const string HARD_EARN_SOURCE = "hardEarnSource";
	public const string HARD_SPEND_SOURCE = "hardSpendSource";
	public const string CURRENT_WAVE = "currentWave";
	public const string HARD_AMOUNT_RANGE = "hardAmountRange";

	public static readonly string[] analiticMercenaryNames = { "Balearic", "Cretan", "Numidian" };

	public static string GetRangeHard(int amount)
	{
		if (amount < 100)
		{
			return "0-99";
		}
		return amount < 500 ? "100-499" : "500+";
	}

	public static void SendSpendHardAnalitic(string source, int amount)
	{
		StationEngineFirebase stationEngineFirebase = StationInjector.the.InjectInstance<StationEngineFirebase>();
		if (stationEngineFirebase != null)
		{
			stationEngineFirebase.SendCustomAnalitic(SPEND_HARD, HARD_SPEND_SOURCE, source, CURRENT_WAVE, PlayerPrefsController.playerWave.ToString(), HARD_AMOUNT_RANGE, GetRangeHard(amount));
		}
	}
}
