using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static EnemyPrefsController;

public class OtherJobsTests : GameTest
{
	[Fact]
	public void WinWavesCountsEachWonWaveUntilDoneThenStopsAndRestarts()
	{
		WinWaveChallengeCondition waves = Resources.Load<WinWaveChallengeCondition>("Conditions/WinWaves");
		try
		{
			waves.Init(true);
			waves.Init();
			for (int i = 0; i < 3; i++)
			{
				StationEventHandler.onWaveWon.Dispatch();
			}
			Assert.Equal(3, PlayerPrefs.GetInt("ChallengeCondition_WinWaveChallengeCondition_WinWaves"));
			Assert.Equal(0.6f, waves.GetProgress());
			Assert.Equal("Win 2 waves", waves.GetDescriptionText());
			StationEventHandler.onWaveWon.Dispatch();
			Assert.Equal("Win 1 wave", waves.GetDescriptionText());
			StationEventHandler.onWaveWon.Dispatch();
			StationEventHandler.onWaveWon.Dispatch();
			Assert.True(waves.CheckCondition());
			Assert.Equal("Win 0 waves", waves.GetDescriptionText());
			Assert.False(StationEventHandler.onWaveWon.HasCallback(waves.OnWaveWon));
			waves.Init();
			Assert.False(StationEventHandler.onWaveWon.HasCallback(waves.OnWaveWon));
			waves.Init(true);
			Assert.Equal(0f, waves.GetProgress());
			Assert.True(StationEventHandler.onWaveWon.HasCallback(waves.OnWaveWon));
		}
		finally
		{
			StationEventHandler.onWaveWon.RemoveCallback(waves.OnWaveWon, false);
		}
	}

	[Fact]
	public void UpgradeWallCanBeSetWithinItsWallLevelsAndCountsUpgradesUntilDone()
	{
		UpgradeWallChallengeCondition wall = Resources.Load<UpgradeWallChallengeCondition>("Conditions/UpgradeWall");
		Assert.False(wall.CheckCanBeSet());
		foreach (int level in new[] { 10, 70, 71 })
		{
			PlayerPrefsController.WallLvl = level;
			Assert.Equal(level <= 70, wall.CheckCanBeSet());
		}
		try
		{
			wall.Init(true);
			StationEventHandler.onWaveWon.Dispatch();
			StationEventHandler.onUpgradeWall.Dispatch();
			Assert.Equal(1, PlayerPrefs.GetInt("ChallengeCondition_UpgradeWallChallengeCondition_UpgradeWall"));
			Assert.Equal(0.5f, wall.GetProgress());
			Assert.Equal("Upgrade the wall 1 time", wall.GetDescriptionText());
			StationEventHandler.onUpgradeWall.Dispatch();
			StationEventHandler.onUpgradeWall.Dispatch();
			Assert.True(wall.CheckCondition());
			Assert.Equal(1f, wall.GetProgress());
			Assert.False(StationEventHandler.onUpgradeWall.HasCallback(wall.OnUpgradeWall));
		}
		finally
		{
			StationEventHandler.onUpgradeWall.RemoveCallback(wall.OnUpgradeWall, false);
		}
	}

	[Fact]
	public void GlobalSfxPlaysAtAPositionReusesFinishedSourcesAndIsSilentWithSfxOff()
	{
		Add<GlobalSFX>();
		GlobalSFX sfx = StationInjector.the.InjectInstance<GlobalSFX>();
		AudioClip clip = new AudioClip { length = 0.5f };
		sfx.PlaySoundClip(clip, new Vector3(1f, 2f, 3f));
		sfx.PlaySoundClip(clip, Vector3.zero);
		AudioSource first = sfx.transform.GetChild(0).GetComponent<AudioSource>();
		Assert.Equal(2, sfx.transform.childCount);
		Assert.True(first.isPlaying);
		Assert.Equal(new Vector3(1f, 2f, 3f), first.transform.position);
		Host.Run(0.6f);
		Assert.False(first.gameObject.activeSelf);
		sfx.PlaySoundClip(clip, Vector3.one);
		Assert.Equal(2, sfx.transform.childCount);
		Assert.True(first.gameObject.activeSelf && first.isPlaying);
		Assert.Equal(Vector3.one, first.transform.position);
		PlayerPrefsController.isSfx = false;
		sfx.PlaySoundClip(clip, Vector3.zero);
		Assert.False(sfx.transform.GetChild(1).gameObject.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BartenderInMainSceneSwitchesItsIdleAfter20SecondsAndBackAfter3()
	{
		SceneManager.LoadScene("MainScene");
		Animator bartender = ((TavernBartenderController)Scenes.Active(typeof(TavernBartenderController))).GetComponent<Animator>();
		Time.timeScale = 0f;
		foreach ((float wait, bool isDefault) in new[] { (22.5f, false), (1f, true), (19f, true), (1f, false), (2f, false), (1f, true) })
		{
			Host.Run(wait);
			Assert.Equal(isDefault, bartender.GetBool("isDefault"));
		}
		Assert.Empty(Host.Errors);
	}

	static void Adapt(string model, UIAdapter.Type type, WorldScreen screen, bool battle, params (string panel, float x)[] moved)
	{
		Host.SetDeviceModel(model);
		MainController.worldScreen = screen;
		GameObject canvas = Scenes.Make("Canvas");
		UIAdapter adapter = canvas.AddComponent<UIAdapter>();
		adapter.type = type;
		FieldInfo[] panels = typeof(UIAdapter).GetFields().Where(f => f.FieldType == typeof(RectTransform)).ToArray();
		foreach (FieldInfo panel in panels)
		{
			RectTransform rect = (RectTransform)Scenes.Make(panel.Name, canvas.transform).transform;
			rect.anchoredPosition = new Vector2(1f, 5f);
			panel.SetValue(adapter, rect);
		}
		Vector2 cards = adapter.panelCards.offsetMin;
		canvas.SetActive(true);
		Assert.Equal(battle ? new Vector2(12.5f, 0f) : cards, adapter.panelCards.offsetMin);
		foreach (FieldInfo panel in panels.Where(p => p.Name != "panelCards"))
		{
			float x = moved.Where(m => m.panel == panel.Name).Select(m => m.x).DefaultIfEmpty(1f).First();
			Assert.Equal(new Vector2(x, 5f), ((RectTransform)panel.GetValue(adapter)).anchoredPosition);
		}
		RectTransform window = (RectTransform)new GameObject("Window").transform;
		UIAdapter.instance.AdaptWindow(window, 3f, 4f);
		Assert.Equal(moved.Length == 0 ? Vector2.zero : new Vector2(3f, 4f), window.anchoredPosition);
	}

	[Fact]
	public void UIAdapterMovesThePanelsOfTheMainScreenBattleOrMapOnlyOnIPhoneX()
	{
		(string, float)[] sides = { ("panelTurn", -17f), ("panelUpgradeUnits", 35f), ("panelUpgradeBase", -47f), ("panelUnitSpawn", 40f), ("panelPowerButtons", -25f) };
		Adapt("iPhone10,3", UIAdapter.Type.Main, WorldScreen.Main, false, sides.Concat(new[] { ("hpObject", 56f), ("expObject", 56f), ("moneyWaves", -30f), ("battleOptions", -30f) }).ToArray());
		Adapt("iPhone11,8", UIAdapter.Type.Main, WorldScreen.Defend, true, sides.Concat(new[] { ("hpObject", -35f), ("battleOptions", 115f), ("gameOptions", -135f), ("moneyInvasion", 30f), ("panelInvasionTurn", -50f) }).ToArray());
		Adapt("iPhone11,4", UIAdapter.Type.Main, WorldScreen.Idle, false, sides);
		Adapt("iPhone10,6", UIAdapter.Type.Map, WorldScreen.Attack, false, ("panelMoney", 30f), ("defendButton", 35f), ("invadeButton", 35f), ("backButton", -35f), ("heroNotification", -40f), ("mercNotification", -40f), ("empireBar", -40f));
		Adapt("iPhone10,1", UIAdapter.Type.Main, WorldScreen.Defend, false);
		Host.SetDeviceModel("PC");
		MainController.worldScreen = WorldScreen.Main;
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void HeroDataGivesStatsByLevelPriceUnlockLocalizedTextsAndPrefab()
	{
		HeroUnitData[] heroes = Resources.Load<ConfigHeroesData>("ConfigHeroesData").heroes;
		Assert.Equal(new[] { 0, 1, 2 }, heroes.Select(h => h.heroIndex));
		HeroUnitData legate = heroes[2];
		Assert.False(legate.heroUnlocked);
		Assert.Equal(100, legate.GetHeroUpgradePrice());
		Assert.Equal(new[] { 234f, 21.6f, 12f, 11f }, new[] { legate.GetHeroHealth(3), legate.GetHeroAttack(3), legate.GetHeroRangedAttack(3), legate.GetHeroDefence(3) }.Select(v => (float)System.Math.Round(v, 3)));
		PlayerPrefsController.heroeLvl[2] = 3;
		Assert.True(legate.heroUnlocked && !legate.maxLevel);
		Assert.Equal(new[] { legate.GetHeroHealth(3), legate.GetHeroAttack(3), legate.GetHeroRangedAttack(3), legate.GetHeroDefence(3) }, new[] { legate.GetHeroHealth(), legate.GetHeroAttack(), legate.GetHeroRangedAttack(), legate.GetHeroDefence() });
		Assert.Equal(400, legate.GetHeroUpgradePrice());
		PlayerPrefsController.heroeLvl[2] = 10;
		Assert.True(legate.maxLevel);
		Assert.Equal("Legate", legate.unitName);
		Assert.Equal("Spearmen gain 15% health and 5% defence.", heroes[1].powerDescription);
		heroes[1].keyHeroPowerValues = new string[0];
		Assert.Equal("Spearmen gain {0}% health and {1}% defence.", heroes[1].powerDescription);
		Assert.Equal("HeroLegate", legate.LoadHeroPrefab().name);
	}

	[Fact]
	public void TipIsLocalizedInUpperCase()
	{
		GameTips tip = Resources.Load<GameTips>("Tips/Tip_0");
		Assert.Equal("UPGRADE YOUR WALL TO HOLD THE ENEMY BACK LONGER.", tip.TranslateTip());
		Assert.Equal(tip.tip, tip.TranslateTip());
		Assert.Equal("TIP", tip.TranslateTitle());
	}

	[Fact]
	public void EnemySetUpsKeepWhatTheyAreGiven()
	{
		TowerAmmoType[] tower = { TowerAmmoType.Fire };
		CatapultAmmoType[] catapult = { CatapultAmmoType.Stone };
		bool[] second = { true, false };
		int[] perCohort = { 4, 2 };
		UnitType[] units = { UnitType.Spear, UnitType.Ranged };
		SetConfigurationInvasion(1, 2, CityTerrain.Forest, Faction.Gallic, 3, 4, 5, 6, 7, tower, 8, 9, 10, catapult, true, 11, 12, 13, second, perCohort, units, true, 14, 15.5f);
		Assert.Equal(new object[] { 1, 2, CityTerrain.Forest, Faction.Gallic, 3, 4, 5, 6, 7, tower, 8, 9, 10, catapult, true, 11, 12, 13, second, perCohort, units, true, 14, 15.5f },
			new object[] { LevelIndex, CityCostIndex, TerrainSelected, FactionSelected, WallLvl, WallSkin, TowerLvl, TowerAmmoBigLvl, TowerAmmoSmallLvl, TowerAmmo, CatapultLvl, CatapultAmmoBigLvl, CatapultAmmoSmallLvl, CatapultAmmo, AreArchersSecondLevel, ArchersAmount, ArchersLvl, AllSoldiersStrengthIndex, ArePreSoldiersSecondLevel, PreSoldiersPerCohort, PreSoldiersPreSpawn, AreSoldiersSecondLevel, SoldiersPerCohort, SoldiersSpawnTime });
		SetConfigurationDefendColony(21, CityTerrain.Desert, Faction.Carthaginian, 22, 23, 24, 25, 26, 27, tower, 28, 29, 30, catapult, false, 31, 32, 33, second, perCohort, units);
		Assert.Equal(new object[] { 21, CityTerrain.Desert, Faction.Carthaginian, 22, 23, 24, 25, 26, 27, tower, 28, 29, 30, catapult, false, 31, 32, 33, second, perCohort, units },
			new object[] { LevelIndex, TerrainSelected, FactionSelected, WallLvl, WallSkin, CityDifficultyIndex, TowerLvl, TowerAmmoBigLvl, TowerAmmoSmallLvl, TowerAmmo, CatapultLvl, CatapultAmmoBigLvl, CatapultAmmoSmallLvl, CatapultAmmo, AreArchersSecondLevel, ArchersAmount, ArchersLvl, AllSoldiersStrengthIndex, AreArmySoldiersSecondLevel, ArmySoldiersPerCohort, ArmySoldiers });
	}
}
