/*
 * Manages the player's card collection and turns the cards placed in the active slots into global
 * multipliers. Owned cards live in two parallel lists on PlayerPrefsController, effects and
 * grades, where the same index is the same card. Active slots live in two parallel arrays there.
 * DrawCard creates cards and ActivateCard fills slots. UpdateCards lists the owned cards not
 * sitting in a slot, DeleteActiveCards consumes slotted cards from the saved collection, and
 * SetActivatedPowers recomputes the static Power_ fields, which are public multipliers that start
 * from 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardsController : MonoBehaviour
{
	/// <summary>
	/// Public static multipliers where 1 means no bonus. In this class only ResetActivatedPowers
	/// and SetActivatedPowers write them, and being static they hold one value shared by every
	/// instance.
	/// </summary>
	public static float
		Power_Attack_DamageHero = 1f,
		Power_Attack_DamageMelee = 1f,
		Power_Attack_DamageJavaline = 1f,
		Power_Attack_DamageSpear = 1f,
		Power_Attack_DamageCavalry = 1f,
		Power_Defence_DamageArcher = 1f,
		Power_Defence_DamageTower = 1f,
		Power_Defence_DamageCatapult = 1f,
		Power_Defence_SkillCooldown = 1f,
		Power_Defence_WallLife = 1f;

	/// <summary>
	/// Analytics sender, resolved in Start. DeleteActiveCards uses it, so calling that method
	/// before Start has run would reach a null field.
	/// </summary>
	private StationEngineFirebase stationEngineFirebase;
	/// <summary>
	/// Owned cards minus those in active slots, rebuilt by UpdateCards. CardsArray returns this
	/// same list object, and UpdateCards clears it rather than replacing it, so holders of the list
	/// see each rebuild in place.
	/// </summary>
	private List<CardBase> cardsArray = new List<CardBase>();

	public List<CardBase> CardsArray
	{
		get{return cardsArray;}
	}

	/// <summary>
	/// Each new instance resets the multipliers and empties every active slot to None/Bronze, so
	/// slot choices never carry over into it. The inventory list is then built with all owned
	/// cards, and the instance is registered so other components can fetch it through
	/// StationInjector.
	/// </summary>
	void Awake()
	{
		ResetActivatedPowers();

		for(int i = 0; i < PlayerPrefsController.cardEffectActivated.Length; i++)
		{
			ActivateCard(CardEffect.None, CardGrade.Bronze, i);
		}

		UpdateCards();

		StationInjector.the.SetObject<CardsController>(this);
	}

	void Start()
	{
		stationEngineFirebase = StationInjector.the.InjectInstance<StationEngineFirebase>();
	}
		
	/// <summary>
	/// Picks a random effect for a chest reward. Five effects are always in the pool, and hero,
	/// spear, cavalry, javelin and catapult effects join only when the matching progress value is
	/// reached, so the pool holds five to ten entries and is never empty. The grade is the chest
	/// grade cast by numeric value, so the two enums must line up value for value.
	/// </summary>
	public CardBase DrawCard(ChestGrade chestGrade)
	{
		CardEffect cardEffect = CardEffect.None;
		CardGrade cardGrade = (CardGrade)chestGrade;

		List<CardEffect> cardEffectPool = new List<CardEffect>();
		cardEffectPool.Add(CardEffect.MeleeDamage);
		cardEffectPool.Add(CardEffect.SkillCooldown);
		cardEffectPool.Add(CardEffect.ArcherDamage);
		cardEffectPool.Add(CardEffect.ExtraWallLife);
		cardEffectPool.Add(CardEffect.TowerDamage);
		
		if(PlayerPrefsController.heroeLvl[2] >= 1)
		{
			cardEffectPool.Add(CardEffect.HeroesDamage);
		}

		if(PlayerPrefsController.UnitsTechSpear[0] >= 1)
		{
			cardEffectPool.Add(CardEffect.SpearDamage);
		}

		if(PlayerPrefsController.UnitsTechMounted[0] >= 1)
		{
			cardEffectPool.Add(CardEffect.CavalryDamage);
		}

		if(PlayerPrefsController.UnitsTechRanged[0] >= 1)
		{
			cardEffectPool.Add(CardEffect.JavalineDamage);
		}

		if(PlayerPrefsController.WallLvl >= 21)
		{
			cardEffectPool.Add(CardEffect.CatapultDamage);
		}

		// Integer Random.Range excludes the upper bound, so each pooled effect is equally likely;
		// with all five extras unlocked, each has a one in ten chance.
		cardEffect = cardEffectPool[Random.Range(0, cardEffectPool.Count)];

		return new CardBase(cardEffect, cardGrade);
	}

    public CardBase DrawCard(CardEffect cardEffect, CardGrade cardGrade)
    {
        return new CardBase(cardEffect, cardGrade);
    }

	/// <summary>
	/// Ignores both arguments and returns one prefab path for every card; callers pass the effect
	/// and grade to CardUI.Initialize after instantiating it.
	/// </summary>
	public string GetCardPath(CardEffect cardEffect, CardGrade cardGrade)
	{
		return "Canvas/Cards/BigCards/Card_Default";
	}

	/// <summary>
	/// Rebuilds cardsArray from the saved collection, hiding one owned card for each filled slot
	/// that matches it.
	/// </summary>
	public void UpdateCards()
	{
		if(cardsArray.Count > 0)
		{
			cardsArray.Clear();
		}

		// Marks which of the first three slots has already hidden a card, so one slot never hides
		// two copies. For example, with two Bronze MeleeDamage owned and one slot set to Bronze
		// MeleeDamage, the first copy is matched and skipped, and the second finds that slot used
		// and is listed. The fixed size means cardEffectActivated must have at least three
		// entries.
		bool[] slotsUsed = new bool[3];

		for(int i = 0; i < PlayerPrefsController.cardEffectArray.Count; i++)
		{
			bool addCard = true;

			for(int j = 0; j < slotsUsed.Length; j++)
			{
				if(!slotsUsed[j])
				{
					if(PlayerPrefsController.cardEffectActivated[j] == PlayerPrefsController.cardEffectArray[i] && PlayerPrefsController.cardGradeActivated[j] == PlayerPrefsController.cardGradeArray[i])
					{
						slotsUsed[j] = true;
						addCard = false;
						break;
					}
				}
			}

			if(addCard)
			{
				CardBase newCardBase = new CardBase(PlayerPrefsController.cardEffectArray[i], PlayerPrefsController.cardGradeArray[i]);
				cardsArray.Add(newCardBase);
			}
		}
	}

	/// <summary>
	/// Writes the slot directly with no bounds or ownership check. The inventory list and the
	/// multipliers change only when UpdateCards and SetActivatedPowers are called afterwards.
	/// </summary>
	public void ActivateCard(CardEffect cardEffect, CardGrade cardGrade, int slotIndex)
	{
		PlayerPrefsController.cardEffectActivated[slotIndex] = cardEffect;
		PlayerPrefsController.cardGradeActivated[slotIndex] = cardGrade;
	}

	/// <summary>
	/// Performs the same reset as Awake; None/Bronze is the empty-slot value that the other methods
	/// skip.
	/// </summary>
	public void ClearSelectedCards()
	{
		for(int i = 0; i < PlayerPrefsController.cardEffectActivated.Length; i++)
		{
			PlayerPrefsController.cardEffectActivated[i] = CardEffect.None;
			PlayerPrefsController.cardGradeActivated[i] = CardGrade.Bronze;
		}
	}

	/// <summary>
	/// Consumes the slotted cards. For each filled slot, the first owned card with the same effect
	/// and grade is removed from both parallel lists at the same index, which keeps them aligned.
	/// An analytics event carries the wave and the grade and effect names joined, such as
	/// "BronzeMeleeDamage". Two slots holding the same card remove two copies, one each. The slots
	/// themselves are left as they are, and the collection is saved once at the end.
	/// </summary>
	public void DeleteActiveCards()
	{
		for(int i = 0; i < PlayerPrefsController.cardEffectActivated.Length; i++)
		{
			if(PlayerPrefsController.cardEffectActivated[i] != CardEffect.None)
			{
				for(int j = 0; j < PlayerPrefsController.cardEffectArray.Count; j++)
				{
					if(PlayerPrefsController.cardEffectArray[j] == PlayerPrefsController.cardEffectActivated[i] && PlayerPrefsController.cardGradeArray[j] == PlayerPrefsController.cardGradeActivated[i])
					{
						stationEngineFirebase.SendCustomAnalitic("consumeCard", new string[]{"currentWave", "cardName"}, new string[]{PlayerPrefsController.playerWave.ToString(), PlayerPrefsController.cardGradeArray[j].ToString() + PlayerPrefsController.cardEffectArray[j].ToString()});

                        PlayerPrefsController.cardEffectArray.RemoveAt(j);
						PlayerPrefsController.cardGradeArray.RemoveAt(j);
						// Stopping after one removal means a slot consumes exactly one copy, even
						// when several owned cards match.
						break;
					}
				}
			}
		}

		PlayerPrefsController.SaveCards();
	}

	/// <summary>
	/// Starts again from 1, then adds each filled slot's bonus to its multiplier. Config values are
	/// percentages, looked up in the table for the slot's grade at the effect's numeric value minus
	/// one. For example, a Silver ArcherDamage slot with a table value of 15 raises
	/// Power_Defence_DamageArcher to 1.15, and a second such slot makes it 1.30. Because of the
	/// reset, calling this again does not stack. Grades other than Bronze, Silver and Gold, and
	/// effects not listed here, add nothing.
	/// </summary>
	public void SetActivatedPowers()
	{
		ResetActivatedPowers();

		for(int i = 0; i < PlayerPrefsController.cardEffectActivated.Length; i++)
		{
			if(PlayerPrefsController.cardEffectActivated[i] != CardEffect.None)
			{
				switch(PlayerPrefsController.cardEffectActivated[i])
				{
					case CardEffect.HeroesDamage:
						switch(PlayerPrefsController.cardGradeActivated[i])
						{
							case CardGrade.Bronze:
								Power_Attack_DamageHero += ConfigPrefsController.cardsEffectBronze[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
							case CardGrade.Silver:
								Power_Attack_DamageHero += ConfigPrefsController.cardsEffectSilver[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
							case CardGrade.Gold:
								Power_Attack_DamageHero += ConfigPrefsController.cardsEffectGold[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
						}
					break;
					case CardEffect.MeleeDamage:
						switch(PlayerPrefsController.cardGradeActivated[i])
						{
							case CardGrade.Bronze:
								Power_Attack_DamageMelee += ConfigPrefsController.cardsEffectBronze[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
							case CardGrade.Silver:
								Power_Attack_DamageMelee += ConfigPrefsController.cardsEffectSilver[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
							case CardGrade.Gold:
								Power_Attack_DamageMelee += ConfigPrefsController.cardsEffectGold[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
						}
					break;
					case CardEffect.JavalineDamage:
						switch(PlayerPrefsController.cardGradeActivated[i])
						{
							case CardGrade.Bronze:
								Power_Attack_DamageJavaline += ConfigPrefsController.cardsEffectBronze[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
							case CardGrade.Silver:
								Power_Attack_DamageJavaline += ConfigPrefsController.cardsEffectSilver[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
							case CardGrade.Gold:
								Power_Attack_DamageJavaline += ConfigPrefsController.cardsEffectGold[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
						}
					break;
					case CardEffect.SpearDamage:
						switch(PlayerPrefsController.cardGradeActivated[i])
						{
							case CardGrade.Bronze:
								Power_Attack_DamageSpear += ConfigPrefsController.cardsEffectBronze[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
							case CardGrade.Silver:
								Power_Attack_DamageSpear += ConfigPrefsController.cardsEffectSilver[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
							case CardGrade.Gold:
								Power_Attack_DamageSpear += ConfigPrefsController.cardsEffectGold[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
						}
					break;
					case CardEffect.CavalryDamage:
						switch(PlayerPrefsController.cardGradeActivated[i])
						{
							case CardGrade.Bronze:
								Power_Attack_DamageCavalry += ConfigPrefsController.cardsEffectBronze[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
							case CardGrade.Silver:
								Power_Attack_DamageCavalry += ConfigPrefsController.cardsEffectSilver[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
							case CardGrade.Gold:
								Power_Attack_DamageCavalry += ConfigPrefsController.cardsEffectGold[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
						}
					break;
					case CardEffect.ArcherDamage:
						switch(PlayerPrefsController.cardGradeActivated[i])
						{
							case CardGrade.Bronze:
								Power_Defence_DamageArcher += ConfigPrefsController.cardsEffectBronze[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
							case CardGrade.Silver:
								Power_Defence_DamageArcher += ConfigPrefsController.cardsEffectSilver[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
							case CardGrade.Gold:
								Power_Defence_DamageArcher += ConfigPrefsController.cardsEffectGold[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
						}
					break;
					case CardEffect.TowerDamage:
						switch(PlayerPrefsController.cardGradeActivated[i])
						{
							case CardGrade.Bronze:
								Power_Defence_DamageTower += ConfigPrefsController.cardsEffectBronze[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
							case CardGrade.Silver:
								Power_Defence_DamageTower += ConfigPrefsController.cardsEffectSilver[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
							case CardGrade.Gold:
								Power_Defence_DamageTower += ConfigPrefsController.cardsEffectGold[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
						}
					break;
					case CardEffect.CatapultDamage:
						switch(PlayerPrefsController.cardGradeActivated[i])
						{
							case CardGrade.Bronze:
								Power_Defence_DamageCatapult += ConfigPrefsController.cardsEffectBronze[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
							case CardGrade.Silver:
								Power_Defence_DamageCatapult += ConfigPrefsController.cardsEffectSilver[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
							case CardGrade.Gold:
								Power_Defence_DamageCatapult += ConfigPrefsController.cardsEffectGold[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
						}
					break;
					case CardEffect.SkillCooldown:
						switch(PlayerPrefsController.cardGradeActivated[i])
						{
							case CardGrade.Bronze:
								Power_Defence_SkillCooldown += ConfigPrefsController.cardsEffectBronze[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
							case CardGrade.Silver:
								Power_Defence_SkillCooldown += ConfigPrefsController.cardsEffectSilver[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
							case CardGrade.Gold:
								Power_Defence_SkillCooldown += ConfigPrefsController.cardsEffectGold[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
						}
					break;
					case CardEffect.ExtraWallLife:
						switch(PlayerPrefsController.cardGradeActivated[i])
						{
							case CardGrade.Bronze:
								Power_Defence_WallLife += ConfigPrefsController.cardsEffectBronze[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
							case CardGrade.Silver:
								Power_Defence_WallLife += ConfigPrefsController.cardsEffectSilver[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
							case CardGrade.Gold:
								Power_Defence_WallLife += ConfigPrefsController.cardsEffectGold[(int)PlayerPrefsController.cardEffectActivated[i] - 1] * 0.01f;
							break;
						}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Sets every multiplier back to 1, the value that means no bonus.
	/// </summary>
	private void ResetActivatedPowers()
	{
		Power_Attack_DamageHero = 1f;
		Power_Attack_DamageMelee = 1f;
		Power_Attack_DamageJavaline = 1f;
		Power_Attack_DamageSpear = 1f;
		Power_Attack_DamageCavalry = 1f;
		Power_Defence_DamageArcher = 1f;
		Power_Defence_DamageTower = 1f;
		Power_Defence_DamageCatapult = 1f;
		Power_Defence_SkillCooldown = 1f;
		Power_Defence_WallLife = 1f;
	}
}
