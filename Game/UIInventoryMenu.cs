using System.Collections.Generic;
using UnityEngine;

public class UIInventoryMenu : MonoBehaviour
{
	public RectTransform transformContent;

	private CardsController cardsController;
	private List<CardBase> listedCards = new List<CardBase>();

	private void Start()
	{
		cardsController = StationInjector.the.InjectInstance<CardsController>();
		ListCards();
	}

	private void ListCards()
	{
		cardsController.UpdateCards();
		listedCards.Clear();

		foreach (Transform child in transformContent)
		{
			Destroy(child.gameObject);
		}

		for (CardEffect effect = CardEffect.HeroesDamage; effect <= CardEffect.ExtraWallLife; effect++)
		{
			for (CardGrade grade = CardGrade.Bronze; grade <= CardGrade.Gold; grade++)
			{
				int count = cardsController.CardsArray.FindAll(card => card.CardEffect == effect && card.CardGrade == grade).Count;
				if (count > 0)
				{
					GameObject cardObject = Instantiate(Resources.Load<GameObject>(cardsController.GetCardPath(effect, grade)));
					cardObject.transform.SetParent(transformContent, false);
					cardObject.GetComponent<CardUI>().Initialize(this, listedCards.Count, effect, grade, count, true);
					listedCards.Add(new CardBase(effect, grade));
				}
			}
		}
	}

	public void SelectCard(CardEffect cardEffect, CardGrade cardGrade)
	{
		int slot = System.Array.IndexOf(PlayerPrefsController.cardEffectActivated, CardEffect.None);
		if (slot >= 0)
		{
			cardsController.ActivateCard(cardEffect, cardGrade, slot);
			ListCards();
		}
	}

	public void UpgradeCard(int cardIndex)
	{
		CardBase card = listedCards[cardIndex];
		int removed = 0;
		for (int i = PlayerPrefsController.cardEffectArray.Count - 1; i >= 0 && removed < 3; i--)
		{
			if (PlayerPrefsController.cardEffectArray[i] == card.CardEffect && PlayerPrefsController.cardGradeArray[i] == card.CardGrade)
			{
				PlayerPrefsController.cardEffectArray.RemoveAt(i);
				PlayerPrefsController.cardGradeArray.RemoveAt(i);
				removed++;
			}
		}

		PlayerPrefsController.cardEffectArray.Add(card.CardEffect);
		PlayerPrefsController.cardGradeArray.Add(card.CardGrade + 1);
		PlayerPrefsController.SaveCards();

		GameObject canvasMix = Instantiate(Resources.Load<GameObject>("Canvas/Cards/CanvasCardsMix"));
		canvasMix.GetComponent<CardsMixAnimation>().Initialize(this, card.CardEffect, card.CardGrade);
	}

	public void FusedCard()
	{
		ListCards();
	}

	public void ButtonClose()
	{
		Destroy(gameObject);
	}
}
