/*
 * Runs the reward screen for an opened chest. Two face-down cards pop out, and pressing each one
 * draws a random card, adds it to the saved collection, logs it and flips it over. Presses are
 * accepted only after both cards have landed, one at a time and once per side; cardFlippingObject
 * acts as the lock during a flip. Once both sides are flipped, Update counts four unscaled
 * seconds, restores time scale, clears the sub-window flag and destroys both the chest and this
 * canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestUI : MonoBehaviour
{
	public RectTransform transformCardLeft;
	public RectTransform transformCardRight;
	public Image imageBackgroundCardLeft;
	public Image imageBackgroundCardRight;
	public Image imageGlowCardLeft;
	public Image imageGlowCardRight;
	public Image imageBackground;

	private CardsController cardsController;
	private AudioSource audioSource;
	private GameObject chestParentObject;
	private ChestGrade chestGrade;
	private Color colorBackground;
	private Vector2 finalPositionCardLeft;
	private Vector2 finalPositionCardRight;
	private bool finishedChestUnlock = false;
	private bool flippedLeft = false;
	private bool flippedRight = false;

	private int cardFlippingIndex;
	private GameObject cardFlippingObject;
	private RectTransform cardFlippingTransform;
	/// <summary>
	/// Seconds left before closing once both cards are shown. It is counted with unscaled time
	/// because the game is paused.
	/// </summary>
	private float timeDelayDestroy = 4f;
	private StationEngineFirebase stationEngineFirebase;

	public void Initialize(GameObject chestParentObject, ChestGrade chestGrade)
	{
		audioSource = gameObject.GetComponent<AudioSource>();
		cardsController = StationInjector.the.InjectInstance<CardsController>();
		stationEngineFirebase = StationInjector.the.InjectInstance<StationEngineFirebase>();
		this.chestParentObject = chestParentObject;
		this.chestGrade = chestGrade;

		imageGlowCardLeft.enabled = false;
		imageGlowCardRight.enabled = false;

		// The layout positions are stored before both cards collapse to the centre at near-zero
		// scale, so AnimationExplodeChest can tween them back out.
		finalPositionCardLeft = transformCardLeft.anchoredPosition;
		finalPositionCardRight = transformCardRight.anchoredPosition;

		transformCardLeft.localScale = new Vector3(0.001f, 0.001f, 0.001f);
		transformCardRight.localScale = new Vector3(0.001f, 0.001f, 0.001f);
		transformCardLeft.anchoredPosition = Vector2.zero;
		transformCardRight.anchoredPosition = Vector2.zero;

		colorBackground = imageBackground.color;
		Color colorStart = new Color(0f, 0f, 0f, 0f);
		imageBackground.color = colorStart;

		AnimationFadeOn();
		AnimationExplodeChest();
	}

	/// <summary>
	/// A cardIndex of 0 is the left card and 1 is the right card.
	/// </summary>
	public void PressCardFlip(int cardIndex)
	{
		if(cardFlippingObject != null || !finishedChestUnlock)
		{
			return;
		}

		if(cardIndex == 0 && flippedLeft)
		{
			return;
		}

		if(cardIndex == 1 && flippedRight)
		{
			return;
		}

        cardFlippingIndex = cardIndex;

		// The card is drawn, saved and logged at the press, before any animation starts.
		CardBase newLocalCardBase = cardsController.DrawCard(chestGrade);

        PlayerPrefsController.cardGradeArray.Add(newLocalCardBase.CardGrade);
        PlayerPrefsController.cardEffectArray.Add(newLocalCardBase.CardEffect);
        PlayerPrefsController.SaveCards();
        stationEngineFirebase.SendCustomAnalitic("gainCard", new string[]{"currentWave", "cardName"}, new string[]{PlayerPrefsController.playerWave.ToString(), newLocalCardBase.CardGrade.ToString() + newLocalCardBase.CardEffect.ToString()});

		{
			string path = cardsController.GetCardPath(newLocalCardBase.CardEffect, newLocalCardBase.CardGrade);
			cardFlippingObject = Instantiate(Resources.Load<GameObject>(path));
			cardFlippingTransform = cardFlippingObject.GetComponent<RectTransform>();

			if(cardIndex == 0)
			{
				audioSource.Play();
				flippedLeft = true;
				imageGlowCardLeft.enabled = false;
				cardFlippingTransform.SetParent(transformCardLeft);
			}
			else if(cardIndex == 1)
			{
				audioSource.Play();
				flippedRight = true;
				imageGlowCardRight.enabled = false;
				cardFlippingTransform.SetParent(transformCardRight);
			}

			cardFlippingTransform.localScale = new Vector3(1, 1, 1);
			cardFlippingTransform.anchoredPosition = Vector2.zero;
			// The card is pre-rotated 180 degrees about Y so that, once the parent has turned 180
			// degrees in two halves, its face reads the right way.
			cardFlippingTransform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));

			CardUI cardUI = cardFlippingObject.GetComponent<CardUI>();
			cardUI.Initialize(newLocalCardBase.CardEffect, newLocalCardBase.CardGrade);
			// It stays hidden until the parent is edge-on at 90 degrees, when
			// AnimationFlipCardFinish shows it.
			cardFlippingObject.SetActive(false);

			if(cardIndex == 0)
			{
				AnimationFlipCardStart(transformCardLeft);
			}
			else if(cardIndex == 1)
			{
				AnimationFlipCardStart(transformCardRight);
			}
		}
	}

	private void Update()
	{
		if(flippedLeft && flippedRight)
		{
			timeDelayDestroy -= Time.unscaledDeltaTime;

			if(timeDelayDestroy <= 0f)
			{
				Time.timeScale = 1;

				UIStoreMenu.IsSubWindowOpen = false;

				Destroy(chestParentObject);
                Destroy(gameObject);
			}
		}
	}

	private void AnimationFadeOn()
	{
		LeanTween.color(imageBackground.rectTransform, colorBackground, 0.5f).setIgnoreTimeScale(true);
	}

	private void AnimationExplodeChest()
	{
		// The right card lands half a second after the left, and touch is enabled only then, so
		// both cards are in place before any press.
		float timeCardLeft = 2f;
		float timeCardRight = 2.5f;

		LeanTweenType easeVar = LeanTweenType.easeOutElastic;

		LeanTween.move(transformCardLeft, finalPositionCardLeft, timeCardLeft).setIgnoreTimeScale(true).setEase(easeVar);
		LeanTween.scale(transformCardLeft, new Vector3(1f, 1f, 1f), timeCardLeft).setIgnoreTimeScale(true).setEase(easeVar);

		LeanTween.move(transformCardRight, finalPositionCardRight, timeCardRight).setIgnoreTimeScale(true).setEase(easeVar);
		LeanTween.scale(transformCardRight, new Vector3(1f, 1f, 1f), timeCardRight).setIgnoreTimeScale(true).setEase(easeVar);

		LeanTween.delayedCall(timeCardRight, AnimationSetGlowTouch).setIgnoreTimeScale(true);
	}

	private void AnimationSetGlowTouch()
	{
		finishedChestUnlock = true;

		imageGlowCardLeft.enabled = true;
		imageGlowCardLeft.GetComponent<Animator>().SetTrigger("Refract");

		imageGlowCardRight.enabled = true;
		imageGlowCardRight.GetComponent<Animator>().SetTrigger("Refract");
	}

	private void AnimationFlipCardStart(RectTransform cardTransformFlipStart)
	{
		// Stops any tween still running on this card so it does not fight the rotation.
		LeanTween.cancel(cardTransformFlipStart.gameObject);
		LeanTween.rotateAround(cardTransformFlipStart, Vector3.up, 90f, 0.35f).setIgnoreTimeScale(true).setOnComplete(AnimationFlipCardFinish);
	}

	/// <summary>
	/// At the halfway point the card is edge-on, so swapping the back image for the new card is not
	/// seen before the second 90-degree turn.
	/// </summary>
	private void AnimationFlipCardFinish()
	{
		cardFlippingObject.SetActive(true);

		if(cardFlippingIndex == 0)
		{
			imageBackgroundCardLeft.enabled = false;
			LeanTween.rotateAround(transformCardLeft, Vector3.up, 90f, 0.35f).setIgnoreTimeScale(true).setOnComplete(AnimationFlipCardFinished);
		}
		else
		{
			imageBackgroundCardRight.enabled = false;
			LeanTween.rotateAround(transformCardRight, Vector3.up, 90f, 0.35f).setIgnoreTimeScale(true).setOnComplete(AnimationFlipCardFinished);
		}
	}

	private void AnimationFlipCardFinished()
	{
		// Clearing the object releases the lock in PressCardFlip so the other card can be flipped.
		cardFlippingObject = null;
		cardFlippingTransform = null;
	}
}
