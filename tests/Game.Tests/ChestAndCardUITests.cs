using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ChestAndCardUITests : GameTest
{
	static CardsController Cards(params (CardEffect, CardGrade, int)[] saved)
	{
		foreach ((CardEffect effect, CardGrade grade, int count) in saved)
		{
			PlayerPrefsController.cardEffectArray.AddRange(Enumerable.Repeat(effect, count));
			PlayerPrefsController.cardGradeArray.AddRange(Enumerable.Repeat(grade, count));
		}
		PlayerPrefsController.SaveCards();
		Add<StationEngineFirebase>();
		CardsController cards = Add<CardsController>();
		Host.Frame();
		return cards;
	}

	static UIInventoryMenu Inventory()
	{
		UIInventoryMenu menu = Spawn("UI/WindowInventory/WindowInventory").GetComponent<UIInventoryMenu>();
		Host.Frame();
		return menu;
	}

	static string Listed(UIInventoryMenu menu)
	{
		return string.Join(" ", menu.transformContent.GetComponentsInChildren<CardUI>().Select(c => c.CardGrade + "" + c.CardEffect + "x" + c.textCounter.text));
	}

	static string Saved()
	{
		PlayerPrefs.Reload();
		PlayerPrefsController.Load();
		return string.Join(" ", PlayerPrefsController.cardGradeArray.Zip(PlayerPrefsController.cardEffectArray, (g, e) => g + "" + e));
	}

	static PanelCardUI Panel()
	{
		PanelCardUI panel = Add<PanelCardUI>();
		panel.transformMiniCards = Enumerable.Range(0, 3).Select(i => (RectTransform)new GameObject("Slot" + i).transform).ToArray();
		return panel;
	}

	void Clean()
	{
		Assert.Empty(Host.Errors);
		Assert.DoesNotContain("Error", log.ToString());
	}

	static void Click(CardUI card, float held)
	{
		PointerEventData data = new PointerEventData();
		card.OnPointerDown(data);
		Host.Run(held);
		card.OnPointerUp(data);
		card.OnPointerClick(data);
		Host.Frame();
	}

	[Fact]
	public void ABronzeChestOpensAndEachCardFlippedOnceIsSavedAndShown()
	{
		Cards();
		GameObject chest = Spawn("Canvas/Chest/BronzeChest");
		chest.GetComponent<ChestController>().Initialize();
		Assert.True(UIStoreMenu.IsSubWindowOpen);
		Host.Run(1.7f);
		Assert.True(chest.transform.Find("Chest").GetComponent<Animator>().GetBool("Open"));
		ChestUI ui = (ChestUI)Object.FindObjectsOfType(typeof(ChestUI)).Single();
		ui.PressCardFlip(0);
		Host.Run(2.5f);
		Assert.Empty(PlayerPrefsController.cardEffectArray);
		ui.PressCardFlip(0);
		ui.PressCardFlip(1);
		Host.Run(0.8f);
		ui.PressCardFlip(0);
		Assert.Single(PlayerPrefsController.cardEffectArray);
		ui.PressCardFlip(1);
		Host.Run(0.8f);
		CardUI[] shown = { ui.transformCardLeft.GetComponentInChildren<CardUI>(), ui.transformCardRight.GetComponentInChildren<CardUI>() };
		Assert.Equal(3, log.ToString().Split("gainCard").Length);
		Host.Run(3.1f);
		Assert.True(ui != null && Time.timeScale == 0f);
		Host.Run(0.2f);
		Assert.True(chest == null && ui == null && Time.timeScale == 1f && !UIStoreMenu.IsSubWindowOpen);
		string saved = Saved();
		Assert.Equal(string.Join(" ", shown.Select(c => c.CardGrade + "" + c.CardEffect)), saved);
		Assert.Matches("^Bronze\\w+ Bronze\\w+$", saved);
		Clean();
	}

	[Fact]
	public void ACardShowsItselfAndAQuickPressSelectsItAndUpgradeAsksOnce()
	{
		Cards((CardEffect.MeleeDamage, CardGrade.Bronze, 6));
		UIInventoryMenu menu = Inventory();
		CardUI card = menu.transformContent.GetComponentInChildren<CardUI>();
		Assert.Equal(new[] { "+5%", "Melee units damage", "6", "card_effect_1", "card_grade_bronze" }, new[] { card.textEffect.text, card.textEffectDescription.text, card.textCounter.text, card.imageEffect.sprite.name, card.imageGrade.sprite.name });
		Assert.True(card.buttonUpgrade.activeSelf && card.imageBackgroundCounter.gameObject.activeSelf);

		Click(card, 0.1f);
		Assert.Equal(CardEffect.MeleeDamage, PlayerPrefsController.cardEffectActivated[0]);
		Assert.Equal("BronzeMeleeDamagex5", Listed(menu));

		card = menu.transformContent.GetComponentInChildren<CardUI>();
		card.SelectCard();
		Assert.Equal(1, card.transformSelectorParent.childCount);
		card.UnselectCard();
		Host.Frame();
		Assert.Equal(0, card.transformSelectorParent.childCount);
		card.DisableCard();
		Assert.True(card.textEffect.color == card.colorDisabled && !card.GetComponent<Image>().enabled);

		card.ButtonPressUpgrade();
		card.ButtonPressUpgrade();
		Host.Run(5f);
		Assert.Equal("BronzeMeleeDamage BronzeMeleeDamage BronzeMeleeDamage SilverMeleeDamage", Saved());

		CardUI sample = Spawn("Canvas/Cards/BigCards/Card_Default").GetComponent<CardUI>();
		sample.Initialize(CardEffect.ExtraWallLife, CardGrade.Gold);
		Assert.True(sample.textEffect.text == "+35%" && !sample.buttonUpgrade.activeSelf && !sample.imageBackgroundCounter.gameObject.activeSelf);
		Clean();
	}

	[Fact]
	public void OnlyAQuickPressWithAFrameBetweenSelectsAnInteractiveCard()
	{
		Cards((CardEffect.HeroesDamage, CardGrade.Gold, 3), (CardEffect.ArcherDamage, CardGrade.Silver, 2), (CardEffect.TowerDamage, CardGrade.Bronze, 1));
		CardUI[] cards = Inventory().transformContent.GetComponentsInChildren<CardUI>();
		Assert.Equal(new[] { false, false, false, true, true, false }, cards.Select(c => c.buttonUpgrade).Concat(cards.Select(c => c.imageBackgroundCounter.gameObject)).Select(g => g.activeSelf));
		Click(cards[1], 0.3f);
		Click(cards[1], 0f);
		cards[1].DisableCard();
		Click(cards[1], 0.1f);
		Assert.Equal(CardEffect.None, PlayerPrefsController.cardEffectActivated[0]);
	}

	[Fact]
	public void MiniCardsWaitForABattleScreenAndTheCardsTutorial()
	{
		Cards((CardEffect.MeleeDamage, CardGrade.Bronze, 1)).ActivateCard(CardEffect.MeleeDamage, CardGrade.Bronze, 0);
		MainController.worldScreen = WorldScreen.Main;
		PanelCardUI main = Panel();
		Host.Frame();
		MainController.worldScreen = WorldScreen.Defend;
		PanelCardUI defend = Panel();
		Host.Frame();
		defend.HideMiniCards();
		Assert.All(main.transformMiniCards.Concat(defend.transformMiniCards), t => Assert.Equal(0, t.childCount));
		Assert.Equal(1f, CardsController.Power_Attack_DamageMelee);
		Assert.Equal("BronzeMeleeDamage", Saved());
		MainController.worldScreen = WorldScreen.Main;
	}

	[Fact]
	public void TheInventoryGroupsSelectsIntoFreeSlotsAndFusesThreeIntoTheNextGrade()
	{
		Cards((CardEffect.TowerDamage, CardGrade.Silver, 1), (CardEffect.MeleeDamage, CardGrade.Bronze, 4), (CardEffect.MeleeDamage, CardGrade.Silver, 1), (CardEffect.HeroesDamage, CardGrade.Gold, 3));
		UIInventoryMenu menu = Inventory();
		Assert.Equal("GoldHeroesDamagex3 BronzeMeleeDamagex4 SilverMeleeDamagex1 SilverTowerDamagex1", Listed(menu));

		menu.SelectCard(CardEffect.TowerDamage, CardGrade.Silver);
		menu.SelectCard(CardEffect.HeroesDamage, CardGrade.Gold);
		menu.SelectCard(CardEffect.HeroesDamage, CardGrade.Gold);
		menu.SelectCard(CardEffect.HeroesDamage, CardGrade.Gold);
		Host.Frame();
		Assert.Equal(new[] { CardEffect.TowerDamage, CardEffect.HeroesDamage, CardEffect.HeroesDamage }, PlayerPrefsController.cardEffectActivated);
		Assert.Equal("GoldHeroesDamagex1 BronzeMeleeDamagex4 SilverMeleeDamagex1", Listed(menu));

		menu.UpgradeCard(1);
		Host.Run(2f);
		Assert.True(Time.timeScale == 0f && UIStoreMenu.IsSubWindowOpen);
		Assert.Equal("GoldHeroesDamagex1 BronzeMeleeDamagex4 SilverMeleeDamagex1", Listed(menu));
		Host.Run(3f);
		Assert.Equal("GoldHeroesDamagex1 BronzeMeleeDamagex1 SilverMeleeDamagex2", Listed(menu));
		Assert.Equal("SilverTowerDamage BronzeMeleeDamage SilverMeleeDamage GoldHeroesDamage GoldHeroesDamage GoldHeroesDamage SilverMeleeDamage", Saved());
		Clean();
	}

	[Fact]
	public void TheFuseAnimationMergesThreeCardsShowsTheNextGradeThenRelists()
	{
		Cards();
		UIInventoryMenu menu = Inventory();
		PlayerPrefsController.cardEffectArray.Add(CardEffect.ArcherDamage);
		PlayerPrefsController.cardGradeArray.Add(CardGrade.Silver);
		CardsMixAnimation mix = Spawn("Canvas/Cards/CanvasCardsMix").GetComponent<CardsMixAnimation>();
		mix.Initialize(menu, CardEffect.ArcherDamage, CardGrade.Bronze);
		Host.Run(1.5f);
		Assert.Equal(new[] { CardGrade.Bronze, CardGrade.Bronze, CardGrade.Bronze }, mix.transformCards[0].GetComponentsInChildren<CardUI>().Select(c => c.CardGrade));
		Host.Run(1.5f);
		Assert.Equal(CardGrade.Silver, mix.transformCards[0].GetComponentsInChildren<CardUI>().Single().CardGrade);
		Assert.True(Time.timeScale == 0f && Listed(menu) == "");
		Host.Run(1.7f);
		Assert.True(mix == null && Time.timeScale == 1f && !UIStoreMenu.IsSubWindowOpen);
		Assert.Equal("SilverArcherDamagex1", Listed(menu));
		Clean();
	}

	[Fact]
	public void BattleMiniCardsShowTheActiveCardsThenApplyAndConsumeThem()
	{
		MainController.worldScreen = WorldScreen.Attack;
		PlayerPrefsController.tutorialSteps[27] = true;
		Cards((CardEffect.MeleeDamage, CardGrade.Bronze, 1), (CardEffect.ArcherDamage, CardGrade.Gold, 1)).ActivateCard(CardEffect.MeleeDamage, CardGrade.Bronze, 0);
		PanelCardUI panel = Panel();
		Host.Frame();
		GameObject[] mini = panel.transformMiniCards.Select(t => t.GetChild(0).gameObject).ToArray();
		Assert.Equal("+5%", mini[0].GetComponent<CardMiniUI>().textValue.text);
		Assert.Equal(new[] { true, true, false }, mini.Select(m => m.activeSelf));
		Assert.All(panel.transformMiniCards, t => Assert.Equal(-160f, t.anchoredPosition.x));

		panel.ShowMiniCards(0.5f, LeanTweenType.linear);
		Host.Run(0.5f);
		Assert.All(panel.transformMiniCards, t => Assert.Equal(0f, t.anchoredPosition.x));
		Assert.Equal(new[] { true, true, false }, mini.Select(m => m.activeSelf));

		panel.HideMiniCards();
		Assert.Equal(new[] { true, false, false }, mini.Select(m => m.activeSelf));
		Assert.All(mini, m => Assert.False(m.GetComponent<CardMiniUI>().myButton.interactable));
		Assert.Equal(1.05f, CardsController.Power_Attack_DamageMelee, 4);
		Assert.Equal(1f, CardsController.Power_Defence_DamageArcher);
		Assert.Contains("consumeCard", log.ToString());
		Assert.Equal("GoldArcherDamage", Saved());
		MainController.worldScreen = WorldScreen.Main;
		Clean();
	}
}
