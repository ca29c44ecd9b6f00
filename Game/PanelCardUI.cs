/*
 * Shows the player's activated cards as a column of mini card slots. UpdateMiniCards rebuilds
 * every slot from PlayerPrefsController's activated effects: filled cards are packed into the
 * first slots, followed by empty ones of which only the first is visible. ShowMiniCards tweens
 * slots to x = 0 and reveals them, and HideMiniCards hides the slots past the filled ones, locks
 * every card's button and hands over to CardsController. Both Show and Hide do nothing until
 * tutorial step 27 is done; the instance registers with StationInjector in Awake and removes
 * itself in OnDestroy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelCardUI : MonoBehaviour
{
    public RectTransform[] transformMiniCards;

    private CardsController cardsController;
    /// <summary>
    /// Spawned mini card per slot, filled in slot order by UpdateMiniCards.
    /// </summary>
    private GameObject[] cardsActive = new GameObject[3];

    // -----------------------------------------------
    // Awake is called when the script instance is being loaded.
    private void Awake()
    {
        // We set an instance of this class so that others can request it.
        StationInjector.the.SetObject(this);
    }

    // -----------------------------------------------
    // Start is called on the frame when a script is enabled just before any (Update) methods are called the first time.
    private void Start()
    {
        cardsController = StationInjector.the.InjectInstance<CardsController>();

        for (int i = 0; i < transformMiniCards.Length; i++)
        {
            // Moves each slot 160 units left once, so ShowMiniCards can slide it back to x = 0.
            transformMiniCards[i].anchoredPosition = new Vector2(transformMiniCards[i].anchoredPosition.x - 160, transformMiniCards[i].anchoredPosition.y);
        }

        // The first build happens only on the Attack or Defend screens.
        if (MainController.worldScreen == WorldScreen.Attack || MainController.worldScreen == WorldScreen.Defend)
        {
            if (PlayerPrefsController.tutorialSteps[27])
            {
                UpdateMiniCards();
            }
        }
    }

    // -----------------------------------------------
    // ShowMiniCards
    public void ShowMiniCards(float timeAnimation, LeanTweenType easeAnimation)
    {
        if (PlayerPrefsController.tutorialSteps[27])
        {
            for (int i = 0; i < transformMiniCards.Length; i++)
            {
                // Slot 0 is always shown; the i - 1 check below is reached only for i > 0.
                if (PlayerPrefsController.cardEffectActivated[i] != CardEffect.None || i == 0)
                {
                    LeanTween.move(transformMiniCards[i], new Vector2(0, transformMiniCards[i].anchoredPosition.y), timeAnimation).setEase(easeAnimation);
                    cardsActive[i].SetActive(true);
                }
                else if (PlayerPrefsController.cardEffectActivated[i - 1] != CardEffect.None)
                {
                    LeanTween.move(transformMiniCards[i], new Vector2(0, transformMiniCards[i].anchoredPosition.y), timeAnimation).setEase(easeAnimation);
                    cardsActive[i].SetActive(true);
                }
                else
                {
                    // Other slots snap to x = 0 without a tween but stay hidden.
                    transformMiniCards[i].anchoredPosition = new Vector2(0, transformMiniCards[i].anchoredPosition.y);
                    cardsActive[i].SetActive(false);
                }

            }
        }
    }

    // -----------------------------------------------
    // UpdateMiniCard
    public void UpdateMiniCards()
    {
        // Destroy cards
        for (int i = 0; i < PlayerPrefsController.cardEffectActivated.Length; ++i)
        {
            // Old cards are destroyed and the array cleared before rebuilding, so repeated updates
            // do not stack cards.
            if (cardsActive[i] != null)
            {
                Object.Destroy(cardsActive[i].gameObject);
            }
            cardsActive[i] = null;
        }

        // Generate filled cards
        int counter = 0;
        for (int i = 0; i < PlayerPrefsController.cardEffectActivated.Length; ++i)
        {
            if (PlayerPrefsController.cardEffectActivated[i] != CardEffect.None)
            {
                // counter packs filled cards into the first slots whatever their effect index,
                // e.g. effects [None, A, B] put A in slot 0, B in slot 1 and the empty card in
                // slot 2.
                GameObject miniCardPrefab = (GameObject)Instantiate(Resources.Load("Canvas/Cards/MiniCards/MiniCard_Filled"));
                RectTransform rectTransformMiniCard = miniCardPrefab.GetComponent<RectTransform>();
                rectTransformMiniCard.SetParent(transformMiniCards[counter], false);
                rectTransformMiniCard.localScale = new Vector3(1, 1, 1); // fixes spawning when updating and updating with magician's dust
                rectTransformMiniCard.anchoredPosition = new Vector2(-3, 0);

                CardMiniUI cardMiniUI = miniCardPrefab.GetComponent<CardMiniUI>();
                float cardValue = 0f;
                // The effect value comes from the grade's table, indexed by effect minus 1; an
                // unmatched grade leaves 0.
                switch (PlayerPrefsController.cardGradeActivated[i])
                {
                    case CardGrade.Bronze:
                        cardValue = ConfigPrefsController.cardsEffectBronze[(int)PlayerPrefsController.cardEffectActivated[i] - 1];
                        break;
                    case CardGrade.Silver:
                        cardValue = ConfigPrefsController.cardsEffectSilver[(int)PlayerPrefsController.cardEffectActivated[i] - 1];
                        break;
                    case CardGrade.Gold:
                        cardValue = ConfigPrefsController.cardsEffectGold[(int)PlayerPrefsController.cardEffectActivated[i] - 1];
                        break;
                }

                cardMiniUI.SetInfo(PlayerPrefsController.cardEffectActivated[i], cardValue);
                cardsActive[counter] = miniCardPrefab;

                counter++;
            }
        }

        // Generate empty cards
        bool checkCounter = false;
        for (int i = 0; i < PlayerPrefsController.cardEffectActivated.Length; ++i)
        {
            if (PlayerPrefsController.cardEffectActivated[i] == CardEffect.None)
            {
                GameObject miniCardPrefab = (GameObject)Instantiate(Resources.Load("Canvas/Cards/MiniCards/MiniCard_Empty"));
                RectTransform miniCardTransform = miniCardPrefab.GetComponent<RectTransform>();
                miniCardTransform.SetParent(transformMiniCards[counter], false);
                miniCardTransform.localScale = new Vector3(1, 1, 1); // fixes spawning when updating and updating with magician's dust
                miniCardTransform.anchoredPosition = new Vector2(-3, 0);

                cardsActive[counter] = miniCardPrefab;

                // Only the first empty card is visible.
                if (checkCounter)
                {
                    cardsActive[counter].SetActive(false);
                }
                else
                {
                    cardsActive[counter].SetActive(true);
                    checkCounter = true;
                }

                counter++;
            }
        }
    }

    // -----------------------------------------------
    // HideMiniCards
    public void HideMiniCards()
    {
        if (PlayerPrefsController.tutorialSteps[27])
        {
            // Back to min cards visible
            int counter = 0;
            // Counts filled effects; these occupy the first slots after UpdateMiniCards.
            for (int i = 0; i < PlayerPrefsController.cardEffectActivated.Length; ++i)
            {
                if (PlayerPrefsController.cardEffectActivated[i] != CardEffect.None)
                {
                    ++counter;
                }
            }
            for (int i = 0; i < PlayerPrefsController.cardEffectActivated.Length; ++i)
            {
                // Slots at or beyond the count hold empty cards and are hidden.
                if (i >= counter)
                {
                    cardsActive[i].SetActive(false);
                }

                CardMiniUI cardMiniUI = cardsActive[i].GetComponent<CardMiniUI>();
                // Every card's button is disabled, filled or not.
                cardMiniUI.myButton.interactable = false;
            }

            // The activated powers are passed on before the active cards are deleted.
            cardsController.SetActivatedPowers();
            cardsController.DeleteActiveCards();
        }
    }

    private void OnDestroy()
    {
        StationInjector.the.RemoveObject<PanelCardUI>();
    }
}
