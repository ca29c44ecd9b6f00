/*
 * Shows one card's effect icon, grade icon, percentage bonus, localized description and copy
 * count, and turns pointer presses into selection and upgrade requests to the owning
 * UIInventoryMenu. Initialize stores the menu, index, effect and grade, which UpdateCardInfo and
 * the handlers read later, so it must be called first. Update measures how long the pointer stays
 * pressed, and OnPointerClick uses that time to tell a short tap from a long hold. SelectCard and
 * UnselectCard add and remove a highlight object under transformSelectorParent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CardUI : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerExitHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
{
	/// <summary>
	/// Seconds the pointer must stay down before Update calls StartDrag.
	/// </summary>
	float timeToStartCardDrag = 0.4f;
	float timeToStartCardDragCounter;	
	/// <summary>
	/// Presses of up to this many seconds count as clicks: a 0.15 s press selects the card, a 0.3 s
	/// press does not.
	/// </summary>
	float timeToMakeClick = 0.2f;
	float timeToMakeClickCounter;
	/// <summary>
	/// Set only on interactive cards and cleared on pointer up or exit, after which Update resets
	/// both counters to zero.
	/// </summary>
	bool isPointerDown;
	
	/// <summary>
	/// Indexed by effect value minus one, so effect 1 uses element 0; spriteCardGrade is indexed by
	/// the raw grade value.
	/// </summary>
	public Sprite[] spriteCardEffect;
	public Sprite[] spriteCardGrade;

	public Color colorDisabled;

	public Image imageEffect;
	public Image imageGrade;
	public GameObject buttonUpgrade;
	public Image imageBackgroundCounter;
	public Text textCounter;
	public Text textEffect;
	public Text textEffectDescription;
	public RectTransform transformSelectorParent;
	
	UIInventoryMenu uiInventoryMenu;
	CardEffect cardEffect;
	CardGrade cardGrade;
	int cardIndex;
	bool isInteractive;
	/// <summary>
	/// Set by ButtonPressUpgrade and never cleared here, so each card object sends at most one
	/// upgrade request.
	/// </summary>
	bool isUpgrading;
	
	GameObject objectSelectParticles;
	
	public CardEffect CardEffect
	{
		get
		{
			return cardEffect;
		}
	}

	public CardGrade CardGrade
	{
		get
		{
			return cardGrade;
		}
	}

	// initialize card ui component
	public void Initialize (UIInventoryMenu uiInventoryMenu, int cardIndex, CardEffect cardEffect, CardGrade cardGrade, int amountCards, bool isInteractive)
	{
		this.uiInventoryMenu = uiInventoryMenu;

		// With fewer than two copies the counter background is hidden, but the text is still
		// filled in.
		if (amountCards < 2)
		{
			imageBackgroundCounter.gameObject.SetActive(false);
			textCounter.text = amountCards.ToString("###,##0");
		}
		else
		{
			textCounter.text = amountCards.ToString("###,##0");
		}

		this.cardIndex = cardIndex;
		this.cardEffect = cardEffect;
		this.cardGrade = cardGrade;
		this.isInteractive = isInteractive;
		
		if(!this.isInteractive)
		{
			Image imageComponent = this.gameObject.GetComponent<UnityEngine.UI.Image>();
			imageComponent.enabled = false;
		}

		// The upgrade button appears only for Bronze or Silver cards with at least three copies: 3
		// Silver shows it, while 2 Silver or any Gold hides it.
		if(cardGrade == CardGrade.Bronze || cardGrade == CardGrade.Silver)
		{
			if(amountCards >= 3)
			{
				buttonUpgrade.SetActive(true);
			}
			else
			{
				buttonUpgrade.SetActive(false);
			}
		}
		else
		{
			buttonUpgrade.SetActive(false);
		}
		
		UpdateCardInfo();
	}
	
	// initialzie only sample card
	public void Initialize (CardEffect cardEffect, CardGrade cardGrade)
	{
		// Sample cards never store uiInventoryMenu or cardIndex; because isInteractive is false
		// and the upgrade button is hidden, the handlers that use them are not reached.
		this.cardEffect = cardEffect;
		this.cardGrade = cardGrade;
		this.isInteractive = false;

		buttonUpgrade.SetActive(false);
		imageBackgroundCounter.gameObject.SetActive(false);

		UpdateCardInfo();
	}
	
	public void DisableCard()
	{
		isInteractive = false;
		
		Image imageComponent = this.gameObject.GetComponent<UnityEngine.UI.Image>();
		imageComponent.enabled = false;

		imageEffect.color = colorDisabled;
		imageGrade.color = colorDisabled;

		textCounter.color = colorDisabled;
		textEffect.color = colorDisabled;
		textEffectDescription.color = colorDisabled;
	}
	
	// pressed on upgrade button
	public void ButtonPressUpgrade()
	{
		if(!isUpgrading)
		{
			isUpgrading = true;
			uiInventoryMenu.UpgradeCard (cardIndex);
		}
	}
	
	// select card
	public void SelectCard()
	{
		// Each call creates a new highlight, and UnselectCard destroys only the one stored most
		// recently.
		objectSelectParticles = Instantiate (Resources.Load ("Canvas/Cards/BigCards/CardSelection")) as GameObject;
		RectTransform objectRectTransform = objectSelectParticles.GetComponent<RectTransform> ();
		objectRectTransform.SetParent (transformSelectorParent);
		objectRectTransform.anchoredPosition = Vector3.zero;
		objectRectTransform.localScale = new Vector3 (1f, 1f, 1f);
		objectRectTransform.sizeDelta = new Vector2 (30f, 40f);
	}
	
	// unselect card
	public void UnselectCard()
	{
		if(objectSelectParticles != null)
		{
			Destroy (objectSelectParticles);
		}
	}
	
	// event pointer down
	public void OnPointerDown (PointerEventData eventData)
	{
		if (isInteractive)
		{
			isPointerDown = true;
		}
	}
	
	// event pointer click
	public void OnPointerClick (PointerEventData eventData)
	{
		// Unity raises the click after pointer up in the same event pass, before the next Update
		// resets the counter, so the counter still holds the press time; zero means the press
		// never lasted through an Update.
		if (isInteractive && timeToMakeClickCounter <= timeToMakeClick && timeToMakeClickCounter != 0)
		{
			uiInventoryMenu.SelectCard (cardEffect, cardGrade);
		}	
	}
	
	// event pointer up
	public void OnPointerUp (PointerEventData eventData)
	{
		if (isInteractive)
		{
			isPointerDown = false;
		}	
	}
	
	// event pointer exit
	public void OnPointerExit (PointerEventData eventData)
	{
		if (isInteractive)
		{
			isPointerDown = false;
		}	
	}
	
	// event begin drag
	public void OnBeginDrag (PointerEventData eventData)
	{
		if (isInteractive)
		{
		}	
	}
	
	// event drag
	public void OnDrag (PointerEventData eventData)
	{
		if (isInteractive)
		{
		}	
	}
	
	// event end drag
	public void OnEndDrag (PointerEventData eventData)
	{
		if (isInteractive)
		{
		}	
	}
	
	// event scroll
	public void OnScroll (PointerEventData eventData)
	{
		if (isInteractive)
		{
		}	
	}
	
	void Update ()
	{
		// check if pointer down on making click
		if (isPointerDown)
		{
			timeToMakeClickCounter += Time.deltaTime;
		}
		else
		{
			timeToMakeClickCounter = 0;
		}
		
		// check if pointer down on starting drag
		if (isPointerDown)
		{
			timeToStartCardDragCounter += Time.deltaTime;
			
			// Once the hold reaches 0.4 s, this stays true on every later frame, so StartDrag runs
			// each frame until release.
			if (timeToStartCardDragCounter >= timeToStartCardDrag)
			{
				StartDrag ();
			}
		}
		else
		{
			timeToStartCardDragCounter = 0;
		}
	}
	
	// update card info
	void UpdateCardInfo()
	{
		// Effect values map to index value minus one: effect 3 reads element 2 of the sprite and
		// bonus arrays.
		imageEffect.sprite = spriteCardEffect [(int)cardEffect - 1];
		imageGrade.sprite = spriteCardGrade [(int)cardGrade];

		// set effect value
		switch(cardGrade)
		{
		case CardGrade.Bronze:
			// "##0" prints whole numbers with at least one digit, so 15 shows as "+15%"; grades
			// other than these three leave textEffect unchanged.
			textEffect.text = "+" + ConfigPrefsController.cardsEffectBronze[((int)cardEffect - 1)].ToString("##0") + "%";
			break;
		case CardGrade.Silver:
			textEffect.text = "+" + ConfigPrefsController.cardsEffectSilver[((int)cardEffect - 1)].ToString("##0") + "%";
			break;
		case CardGrade.Gold:
			textEffect.text = "+" + ConfigPrefsController.cardsEffectGold[((int)cardEffect - 1)].ToString("##0") + "%";
			break;
		}

		// set effect description
		textEffectDescription.text = I2.Loc.ScriptLocalization.Get ("CARDS/card_effect_" + ((int)cardEffect - 1));
	}
	
	void StartDrag ()
	{
	}
	
	void FinishDrag ()
	{
	}
}
