using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StoreAndVictoriesTests : GameTest
{
	public StoreAndVictoriesTests()
	{
		UIStoreHeroes.IsUnlockingTutorial = UIStoreMenu.IsSubWindowOpen = Touch_Battle.IsWindowSmallOpen = VictoriesUI.IsRequiredIdleScreen = false;
	}

	static T Find<T>() where T : Component
	{
		return (T)Scenes.Active(typeof(T));
	}

	static UIStoreMenu MainSceneStore(int gems)
	{
		PlayerPrefsController.playerGems = gems;
		SceneManager.LoadScene("MainScene");
		Host.Frame();
		return Find<UIStoreMenu>();
	}

	static void Reload()
	{
		PlayerPrefs.Reload();
		PlayerPrefsController.Load();
	}

	[Fact]
	public void StoreOpensOnItsTabAndTheTabButtonsSwitchWithAClick()
	{
		UIStoreMenu store = MainSceneStore(1234);
		Assert.Equal(("Chests", "Open chests to win power cards", "1,234"), (store.textTitle.text, store.textSubtitle.text, store.textCrystals.text));
		Assert.Equal(new[] { "50", "150", "400" }, store.transformPanelsBin.GetComponentInChildren<UIStoreChests>().textPriceChest.Select(t => t.text));
		Assert.False(store.buttonPanel[2].gameObject.activeSelf);
		AudioSource click = store.SfxUIController.GetComponent<AudioSource>();
		store.ButtonPanel(1);
		Assert.False(click.isPlaying);
		store.ButtonPanel(3);
		Host.Frame();
		Assert.True(click.isPlaying);
		Assert.Equal(("Mercenaries", "Hire foreign troops for your army"), (store.textTitle.text, store.textSubtitle.text));
		Assert.Null(store.transformPanelsBin.GetComponentInChildren<UIStoreChests>());
		Assert.NotNull(store.transformPanelsBin.GetComponentInChildren<UIStoreMercenaries>());
		Assert.Equal(new[] { true, true, true, false }, store.buttonPanel.Select(b => b.interactable));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void HeroesTabShowsOnceHero3IsUnlockedAndAloneWithoutCloseInTheUnlockingTutorial()
	{
		PlayerPrefsController.heroeLvl[2] = 1;
		UIStoreMenu store = MainSceneStore(0);
		Assert.All(store.buttonPanel.Append(store.buttonClose), b => Assert.True(b.gameObject.activeSelf));
		UIStoreHeroes.IsUnlockingTutorial = true;
		store.ButtonPanel(2);
		Assert.Equal(new[] { false, false, true, false, false }, store.buttonPanel.Append(store.buttonClose).Select(b => b.gameObject.activeSelf));
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.False(store == null);
		UIStoreHeroes.IsUnlockingTutorial = false;
	}

	[Fact]
	public void BuyingAChestTakesItsPriceOpensItAndShowsTheGemsLeft()
	{
		UIStoreMenu store = MainSceneStore(500);
		Find<UIStoreChests>().ButtonBuyChest(1);
		Assert.Equal(ChestGrade.Silver, Find<ChestController>().chestGrade);
		Assert.True(UIStoreMenu.IsSubWindowOpen);
		Reload();
		Assert.Equal((350, "350", "350"), (PlayerPrefsController.playerGems, store.textCrystals.text, Find<UIController>().textGems.text));
		Assert.Contains("buyChest {currentWave=0, chestName=Silver}", log.ToString());
		Assert.Contains("spendHard {hardSpendSource=buyChest, currentWave=0, hardAmountRange=100-499}", log.ToString());
		Find<UIStoreChests>().ButtonBuyChest(2);
		Assert.Equal(("Crystals", 350), (store.textTitle.text, PlayerPrefsController.playerGems));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BuyingAHeroSavesItPlaysTheUnlockAndRefreshesTheMainOrDefendScreen()
	{
		UIStoreMenu store = MainSceneStore(1000);
		store.ButtonPanel(2);
		Find<UIStoreHeroes>().ButtonBuyHero(0);
		Host.Frame();
		AnimationUnlockCharacter unlock = Find<AnimationUnlockCharacter>();
		Assert.Equal(new[] { true, false, false }, unlock.characters.Select(c => c.activeSelf));
		Assert.True(Find<UIStoreHeroes>().heroOwned[0].activeSelf);
		Assert.True(Find<UIController>().heroButtons[0].activeSelf && Find<UpgradesController>().heroes[0].activeSelf);
		Assert.Equal("750", store.textCrystals.text);
		Assert.Contains("purchaseHero {currentWave=0, heroName=Centurion}", log.ToString());
		Assert.Contains("spendHard {hardSpendSource=purchaseHero, currentWave=0, hardAmountRange=100-499}", log.ToString());
		MainController.worldScreen = WorldScreen.Attack;
		store.BuyHero(1);
		Assert.False(Find<UpgradesController>().heroes[1].activeSelf);
		MainController.worldScreen = WorldScreen.Main;
		Reload();
		Assert.Equal(250, PlayerPrefsController.playerGems);
		Assert.Equal(new[] { 1, 1, 0 }, PlayerPrefsController.heroeLvl);
		Host.Run(2.5f);
		Assert.True(unlock == null);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void InMapSceneABuyUpdatesTheMapGemsAndBadges()
	{
		PlayerPrefsController.playerGems = 1000;
		SceneManager.LoadScene("MapScene");
		UIStoreMenu store = Scenes.OpenStore(2);
		Host.Frame();
		UIMapController map = Find<UIMapController>();
		Assert.True(map.heroNotification.activeSelf && map.mercenaryNotification.activeSelf);
		store.BuyHero(2);
		Assert.Equal("100", map.textGems.text);
		Assert.False(map.heroNotification.activeSelf || map.mercenaryNotification.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MercenariesShowOwnedForSaleOrLockedAndOneForSaleIsBoughtThroughTheConfirmWindow()
	{
		PlayerPrefs.SetFloat("empireCompleted", 30f);
		PlayerPrefsController.UnitsTechMercenary[1] = true;
		UIStoreMenu store = MainSceneStore(200);
		store.ButtonPanel(3);
		UIStoreMercenaries panel = Find<UIStoreMercenaries>();
		Assert.Equal(new[] { false, true, false }, panel.mercenaryUnlockedShow.Select(g => g.activeSelf));
		Assert.Equal(new[] { true, false, false }, panel.mercenaryUnlockedHide.Select(g => g.activeSelf));
		Assert.Equal(("300", "Conquer the empire: 50%", "mercenary_locked"), (panel.textPriceMercenary[0].text, panel.textRequirementMercenary[2].text, panel.imageMercenaryCard[2].sprite.name));
		panel.ButtonBuyMercenary(2);
		panel.ButtonBuyMercenary(1);
		Assert.Equal("Mercenaries", store.textTitle.text);
		panel.ButtonBuyMercenary(0);
		Assert.Equal("Crystals", store.textTitle.text);
		Assert.Null(Find<UIWindowStoreMercenary>());
		PlayerPrefsController.playerGems = 500;
		store.ButtonPanel(3);
		Host.Frame();
		Find<UIStoreMercenaries>().ButtonBuyMercenary(0);
		UIWindowStoreMercenary confirm = Find<UIWindowStoreMercenary>();
		Assert.True(UIStoreMenu.IsSubWindowOpen);
		Assert.Equal("300", confirm.textPrice.text);
		confirm.ButtonAccept();
		Host.Frame();
		Assert.True(confirm == null);
		Assert.False(UIStoreMenu.IsSubWindowOpen);
		Assert.True(Find<UIStoreMercenaries>().mercenaryUnlockedShow[0].activeSelf);
		Assert.Contains("hireMercenary {currentWave=0, mercenaryName=Balearic}", log.ToString());
		Reload();
		Assert.Equal(200, PlayerPrefsController.playerGems);
		Assert.Equal(new[] { true, true, false }, PlayerPrefsController.UnitsTechMercenary);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CloseOrEscapeClearsTheFlagsShowsTheOfferUnlessASmallWindowIsOpenAndRemovesTheStore()
	{
		UIStoreMenu store = MainSceneStore(0);
		Touch_Map.IsWindowOpen = UIStoreMenu.IsSubWindowOpen = true;
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.False(store == null);
		UIStoreMenu.IsSubWindowOpen = false;
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.True(store == null);
		Assert.False(Touch_Battle.IsWindowBigOpen || Touch_Map.IsWindowOpen);
		Assert.NotNull(GameObject.Find("WindowOffer(Clone)"));
		Touch_Battle.IsWindowSmallOpen = true;
		Scenes.OpenStore(1).ButtonClose();
		Host.Frame();
		Assert.Null(Find<UIStoreMenu>());
		Assert.Single(Object.FindObjectsOfType(typeof(Transform)), c => c.name == "WindowOffer(Clone)");
		Touch_Battle.IsWindowSmallOpen = false;
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheTenthVictoryInMainSceneGivesTheGemsWithTheRewardCanvasAndRestartsTheCount()
	{
		PlayerPrefs.SetInt("playerVictories", 10);
		MainSceneStore(0);
		VictoriesUI bar = Scenes.VictoriesBar(10);
		bar.gameObject.SetActive(true);
		bar.Initialize(true);
		Assert.Equal(9, bar.imageSlot.Count(i => i.sprite == bar.spriteSlotOn));
		bar.Show();
		Host.Run(1.3f);
		Assert.Equal(new Vector2(0f, -26f), bar.transformWindow.anchoredPosition);
		Host.Run(0.8f);
		Assert.Equal(bar.transformSlot[9].anchoredPosition, bar.transformVictory.anchoredPosition);
		Assert.Equal((50, 0), (PlayerPrefsController.playerGems, PlayerPrefs.GetInt("playerVictories", -1)));
		Assert.Equal(("+50", "50"), (Find<RewardAnimation>().textAmount.text, Find<UIController>().textGems.text));
		Assert.Contains("earnHard {hardEarnSource=Waves, currentWave=0, hardAmountRange=0-99}", log.ToString());
		Host.Run(3.1f);
		Assert.All(bar.imageSlot, i => Assert.Equal(bar.spriteSlotOff, i.sprite));
		Assert.False(bar == null);
		Host.Run(2f);
		Assert.True(bar == null);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheSixthVictoryInMapSceneOpensABronzeChestAndTheHiddenBarShowsAgain()
	{
		PlayerPrefs.SetInt("playerVictoriesMap", 6);
		SceneManager.LoadScene("MapScene");
		VictoriesUI bar = Find<VictoriesUI>();
		Host.Run(1.3f);
		Assert.Equal(ChestGrade.Bronze, Find<ChestController>().chestGrade);
		Assert.Equal(0, PlayerPrefs.GetInt("playerVictoriesMap", -1));
		Assert.False(VictoriesUI.IsRequiredIdleScreen);
		Host.Run(2.9f);
		Assert.Equal(new Vector2(-28f, 0f), bar.transformWindow.anchoredPosition);
		Host.Run(1.1f);
		Assert.Equal(new Vector2(-28f, 44f), bar.transformWindow.anchoredPosition);
		bar.ButtonShowAgain();
		Host.Run(1.3f);
		Assert.Equal(new Vector2(-28f, 0f), bar.transformWindow.anchoredPosition);
		Assert.Empty(Host.Errors);
	}
}
