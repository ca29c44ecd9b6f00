/*
 * Plays the fusion of three same-grade copies of a card into one card a grade higher, then tells
 * the inventory menu it has finished. Initialize pauses the game and marks a sub-window as open.
 * Every step runs on tweens that ignore time scale and starts the next by a delay or a completion
 * callback: spawn, show, merge, glow, swap to the new card, then enlarge. DestroyMe, the last
 * step, restores time scale and clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardsMixAnimation : MonoBehaviour
{
	public Image imageBackground;
	public RectTransform[] transformCards;
	public RectTransform transformCardResult;
	public Image imageMixEffect;

	private CardsController cardsController;
	private UIInventoryMenu uiInventoryMenu;
	private AudioSource audioSource;

	private Color colorBackground;
	/// <summary>
	/// SpawnCardsToMix fills this with one copy per transformCards entry. It has three entries, so
	/// transformCards needs exactly three for the later loops to find every entry set.
	/// </summary>
	private RectTransform[] transformCardsMerge = new RectTransform[3];

	private RectTransform transformCardResultMerge;

	private CardEffect newCardEffect;
	private CardGrade newCardGrade;

	void Awake()
	{
		
	}

	public void Initialize(UIInventoryMenu uiInventoryMenu, CardEffect cardEffect, CardGrade cardGrade)
	{
		cardsController = StationInjector.the.InjectInstance<CardsController>();
		audioSource = gameObject.GetComponent<AudioSource>();

		UIStoreMenu.IsSubWindowOpen = true;
		Time.timeScale = 0;

		this.uiInventoryMenu = uiInventoryMenu;

		colorBackground = imageBackground.color;
		Color colorStart = new Color(0f, 0f, 0f, 0f);
		imageBackground.color = colorStart;

		imageMixEffect.color = colorStart;
		imageMixEffect.enabled = false;

		newCardEffect = cardEffect;
		// The result grade is the input grade's numeric value plus one.
		newCardGrade = cardGrade + 1;

		SpawnCardsToMix(cardGrade);
	}

	private void SpawnCardsToMix(CardGrade cardGrade)
	{
		string path = cardsController.GetCardPath(newCardEffect, cardGrade);

		for(int i = 0; i < transformCards.Length; i++)
		{
			GameObject finalCardObject = Instantiate(Resources.Load<GameObject>(path));
			RectTransform transformCard = finalCardObject.GetComponent<RectTransform>();
			transformCard.SetParent(transformCards[i]);
			// The near-zero scale hides the copies until ShowCards grows them to full size.
			transformCard.localScale = new Vector3(0.001f, 0.001f, 0.001f);
			transformCard.anchoredPosition = Vector2.zero;
			transformCardsMerge[i] = transformCard;

			CardUI cardUI = finalCardObject.GetComponent<CardUI>();
			cardUI.Initialize(newCardEffect, cardGrade);
		}

		LeanTween.delayedCall(0.5f, ShowCards).setIgnoreTimeScale(true);
	}

	private void ShowCards()
	{
		LeanTween.color(imageBackground.rectTransform, colorBackground, 0.5f).setIgnoreTimeScale(true);

		for(int i = 0; i < transformCardsMerge.Length; i++)
		{
			LeanTween.scale(transformCardsMerge[i], new Vector3(1, 1, 1), 0.65f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutElastic);
		}
			
		LeanTween.delayedCall(0.7f, MergeCards).setIgnoreTimeScale(true);
	}

	private void MergeCards()
	{
		for(int i = 0; i < transformCardsMerge.Length; i++)
		{
			// All copies are moved under the first slot and tweened to its origin, so they
			// converge on one spot.
			transformCardsMerge[i].SetParent(transformCards[0]);
			LeanTween.move(transformCardsMerge[i], Vector3.zero, 1f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeInElastic);
		}

		LeanTween.delayedCall(0.8f, GlowMix).setIgnoreTimeScale(true);
	}

	private void GlowMix()
	{
		audioSource.Play();

		imageMixEffect.enabled = true;
		// The flash fades up to opaque white, and the copies are replaced only once it is fully
		// opaque, so the swap happens under it.
		LeanTween.color(imageMixEffect.rectTransform, new Color(1f, 1f, 1f, 1f), 0.8f).setIgnoreTimeScale(true).setOnComplete(ShowNewCard);
	}

	private void ShowNewCard()
	{
		
		for(int i = 0; i < transformCardsMerge.Length; i++)
		{
			Destroy(transformCardsMerge[i].gameObject);
		}

		string path = cardsController.GetCardPath(newCardEffect, newCardGrade);
		GameObject finalCardObject = Instantiate(Resources.Load<GameObject>(path));
		RectTransform transformCard = finalCardObject.GetComponent<RectTransform>();
		transformCard.SetParent(transformCards[0]);
		transformCard.localScale = new Vector3(1f, 1f, 1f);
		transformCard.anchoredPosition = Vector2.zero;
		transformCardResultMerge = transformCard;

		CardUI cardUI = finalCardObject.GetComponent<CardUI>();
		cardUI.Initialize(newCardEffect, newCardGrade);

		// Fading the flash back out reveals the new card, then ExaltNewCard enlarges it.
		LeanTween.color(imageMixEffect.rectTransform, new Color(1f, 1f, 1f, 0f), 0.8f).setIgnoreTimeScale(true).setOnComplete(ExaltNewCard);
	}

	private void ExaltNewCard()
	{
		LeanTween.scale(transformCardResultMerge, new Vector3(1.3f, 1.3f, 1.3f), 0.35f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeInOutSine);

		LeanTween.delayedCall(1f, DestroyMe).setIgnoreTimeScale(true);
	}

	private void DestroyMe()
	{
		// Normal time is restored here because Initialize paused it, and this is the last step of
		// the chain.
		Time.timeScale = 1;

		uiInventoryMenu.FusedCard();
		UIStoreMenu.IsSubWindowOpen = false;

		Destroy(gameObject);
	}
}
