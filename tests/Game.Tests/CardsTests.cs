using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CardsTests : GameTest
{
	CardsController Cards()
	{
		Add<StationEngineFirebase>();
		CardsController cards = Add<CardsController>();
		Host.Frame();
		return cards;
	}

	[Fact]
	public void DrawCardGivesTheChestGradeFromAPoolThatGrowsWithTheUnlocks()
	{
		CardsController cards = Cards();
		UnityEngine.Random.InitState(7);
		HashSet<CardEffect> basic = new HashSet<CardEffect>(Enumerable.Range(0, 300).Select(i => cards.DrawCard(ChestGrade.Silver)).Select(c => { Assert.Equal(CardGrade.Silver, c.CardGrade); return c.CardEffect; }));
		Assert.Equal(new[] { CardEffect.MeleeDamage, CardEffect.ArcherDamage, CardEffect.TowerDamage, CardEffect.SkillCooldown, CardEffect.ExtraWallLife }.OrderBy(e => e), basic.OrderBy(e => e));

		PlayerPrefsController.heroeLvl[2] = 1;
		PlayerPrefsController.UnitsTechSpear[0] = 1;
		PlayerPrefsController.UnitsTechMounted[0] = 1;
		PlayerPrefsController.UnitsTechRanged[0] = 1;
		PlayerPrefsController.WallLvl = 21;
		HashSet<CardEffect> all = new HashSet<CardEffect>(Enumerable.Range(0, 400).Select(i => cards.DrawCard(ChestGrade.Gold).CardEffect));
		Assert.Equal(10, all.Count);
		Assert.Contains(CardEffect.CatapultDamage, all);
	}

	[Fact]
	public void ActiveCardsLeaveTheListGivePowersAndAreConsumed()
	{
		PlayerPrefsController.cardEffectArray.AddRange(new[] { CardEffect.MeleeDamage, CardEffect.MeleeDamage, CardEffect.TowerDamage });
		PlayerPrefsController.cardGradeArray.AddRange(new[] { CardGrade.Gold, CardGrade.Bronze, CardGrade.Silver });
		PlayerPrefsController.SaveCards();
		CardsController cards = Cards();
		Assert.Equal(3, cards.CardsArray.Count);

		cards.ActivateCard(CardEffect.MeleeDamage, CardGrade.Gold, 0);
		cards.ActivateCard(CardEffect.TowerDamage, CardGrade.Silver, 1);
		cards.UpdateCards();
		Assert.Equal(CardGrade.Bronze, Assert.Single(cards.CardsArray).CardGrade);

		cards.SetActivatedPowers();
		Assert.Equal(1f + ConfigPrefsController.cardsEffectGold[1] * 0.01f, CardsController.Power_Attack_DamageMelee, 4);
		Assert.Equal(1f + ConfigPrefsController.cardsEffectSilver[6] * 0.01f, CardsController.Power_Defence_DamageTower, 4);
		Assert.Equal(1f, CardsController.Power_Attack_DamageHero);

		cards.DeleteActiveCards();
		PlayerPrefs.Reload();
		PlayerPrefsController.Load();
		Assert.Equal(new[] { CardEffect.MeleeDamage }, PlayerPrefsController.cardEffectArray);
		Assert.Equal(new[] { CardGrade.Bronze }, PlayerPrefsController.cardGradeArray);
		Assert.Contains("consumeCard", log.ToString());

		cards.ClearSelectedCards();
		cards.SetActivatedPowers();
		Assert.Equal(1f, CardsController.Power_Attack_DamageMelee);
	}
}
