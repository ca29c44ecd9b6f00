/*
 * Shows a row of victory slots lit up to the player's stored win count, with separate PlayerPrefs
 * keys, goals (10 and 6) and positions for MainScene and MapScene. Initialize must run before
 * Show, because it sets the button and positions and flags IsRequiredIdleScreen once the goal is
 * reached. Show slides the window in, then either flies a new victory token into its slot or
 * checks the reward, and Update hides the window after three unscaled seconds. At the goal the
 * count is reset and gems or a bronze chest are granted, then slots clear one by one; all tweens
 * ignore time scale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class VictoriesUI : MonoBehaviour
{
	/// <summary>
	/// Static, so the pending-reward flag outlives this instance.
	/// </summary>
	public static bool IsRequiredIdleScreen = false;

	public RectTransform[] transformSlot;
	public Image[] imageSlot;
	public Sprite spriteSlotOff;
	public Sprite spriteSlotOn;

	public RectTransform transformWindow;
	public RectTransform transformVictory;
	public Image imageVictory;

	public RectTransform transformButtonShow;

	private Button buttonShow;

	private int actualVictories;
	private int victoriesRequired;

	private bool isShowing;
	private bool isAddingVictory;
	/// <summary>
	/// Set when a reward is granted; makes FinishedSpawnAnimation clear the slots.
	/// </summary>
	private bool isChestCleared;

	/// <summary>
	/// Seconds the window has been fully shown; Hide resets it and ButtonShowAgain needs it at
	/// zero.
	/// </summary>
	private float showTimeCounter;
	/// <summary>
	/// Next slot to clear, counting down from the last.
	/// </summary>
	private int slotCounterHide;

	private const float showTimeLimit = 3f;

	private const int victoriesMain = 10;
	private const int victoriesMap = 6;

	// Animation positions
	private Vector2 positionHiddenMain = new Vector2(0f, 11.5f);
	private Vector2 positionShownMain = new Vector2(0f, -26f);
	private Vector2 positionHiddenMap = new Vector2(-28f, 44f);
	private Vector2 positionShownMap = new Vector2(-28f, 0f);

	// Button animation positions
	private Vector2 positionShowButtonMain = new Vector2(0f, 35f);
	private Vector2 positionHiddenButtonMain = new Vector2(0f, 90f);
	private Vector2 positionShowButtonMap = new Vector2(0f, 5f);
	private Vector2 positionHiddenButtonMap = new Vector2(0f, 47f);

	private Vector2 positionShownSelected = Vector2.zero;
	private Vector2 positionHideButton = Vector2.zero;
	private Vector2 positionHiddenSelected = Vector2.zero;
	private Vector2 positionShowButton = Vector2.zero;

	// Firebase stuff
	private StationEngineFirebase stationEngineFirebase;

	#region BASE_METHODS
	public void Awake()
	{
		// We set an instance of this class so that others can request it.
		StationInjector.the.SetObject(this);
	}
	#endregion // BASE_METHODS

	#region PUBLIC_METHODS
	public void Initialize(bool addVictory)
	{
		buttonShow = transformButtonShow.GetComponent<Button>();
		isAddingVictory = addVictory;
		transformVictory.gameObject.SetActive(false);
        // The new victory is already in the stored count, but its slot stays off until the token
        // lands.
        int victoryAdder = addVictory ? 1 : 0;

		if (SceneManager.GetActiveScene().name == "MainScene")
        {
			actualVictories = PlayerPrefs.GetInt("playerVictories", 0);
			victoriesRequired = victoriesMain;

			transformWindow.anchoredPosition = positionHiddenMain;
			positionShownSelected = positionShownMain;
			positionHideButton = positionHiddenButtonMain;
			positionHiddenSelected = positionHiddenMain;
			positionShowButton = positionShowButtonMain;
        }
		else if (SceneManager.GetActiveScene().name == "MapScene")
        {
			actualVictories = PlayerPrefs.GetInt("playerVictoriesMap", 0);
			victoriesRequired = victoriesMap;

			transformWindow.anchoredPosition = positionHiddenMap;
			positionShownSelected = positionShownMap;
			positionHideButton = positionHiddenButtonMap;
			positionHiddenSelected = positionHiddenMap;
			positionShowButton = positionShowButtonMap;

		}

		for (int i = 0; i < imageSlot.Length; ++i)
        {
			// Slots past the scene's goal are left as they are.
			if (i < victoriesRequired)
            {
				// E.g. stored 4 with a new victory: 3 > i lights slots 0..2, and slot 3 receives
				// the token.
				imageSlot[i].sprite = actualVictories - victoryAdder > i ? spriteSlotOn : spriteSlotOff;
            }
        }

		if (actualVictories >= victoriesRequired)
        {
			IsRequiredIdleScreen = true;
		}

		stationEngineFirebase = StationInjector.the.InjectInstance<StationEngineFirebase>();
	}
	#endregion // PUBLIC_METHODS

	#region PRIVATE_METHODS
	/// <summary>
	/// Cancels running tweens so a show and a hide never move the window at once.
	/// </summary>
	private void CancelTweens()
    {
		LeanTween.cancel(transformWindow.gameObject);
		LeanTween.cancel(transformButtonShow.gameObject);
	}
	#endregion // PRIVATE_METHODS

	#region VISIBILITY
	public void Show()
    {
        CancelTweens();

		buttonShow.interactable = false;

		// Starts after a half-second delay; FinishedShowing runs on arrival.
		LeanTween.move(transformWindow, positionShownSelected, 0.75f)
			.setEase(LeanTweenType.easeInOutSine)
			.setDelay(0.5f)
			.setIgnoreTimeScale(true)
			.setOnComplete(FinishedShowing);

		LeanTween.move(transformButtonShow, positionHideButton, 1f).setEase(LeanTweenType.easeInOutSine).setIgnoreTimeScale(true);
    }

	private void FinishedShowing()
    {
        if (isAddingVictory)
        {
			SpawnVictory();
			// Clearing the flag keeps the token from spawning again on a later Show.
			isAddingVictory = false;
		}
        else
        {
            if (IsRequiredIdleScreen)
            {
				CheckSpawnReward();
			}

			isShowing = true;
		}
	}

	public void Hide()
    {
		CancelTweens();

		buttonShow.interactable = true;
		isShowing = false;
		showTimeCounter = 0f;

		// If the window is already hidden, skip the tween and finish right away.
		if (transformWindow.anchoredPosition != positionHiddenSelected)
        {
			LeanTween.move(transformWindow, positionHiddenSelected, 1f)
				.setEase(LeanTweenType.easeInOutSine)
				.setIgnoreTimeScale(true)
				.setOnComplete(FinishedHidding);

			LeanTween.move(transformButtonShow, positionShowButton, 0.6f).setEase(LeanTweenType.easeInOutSine).setIgnoreTimeScale(true);
        }
        else
        {
			FinishedHidding();
        }
    }

	private void FinishedHidding()
    {
		// In the main scene the panel destroys itself once hidden outside the Idle screen.
		if (SceneManager.GetActiveScene().name == "MainScene")
        {
			if (MainController.worldScreen != WorldScreen.Idle)
            {
				Destroy(gameObject);
            }
        }
    }

	public void ButtonShowAgain()
    {
		if (!isShowing && showTimeCounter <= 0f)
        {
			Show();
        }
	}

	private void SpawnVictory()
    {
		// The token starts at 5x scale and shrinks to 1 while flying to slot actualVictories - 1,
		// e.g. the 4th victory lands in slot 3.
		transformVictory.localScale = new Vector3(5f, 5f, 5f);
		transformVictory.gameObject.SetActive(true);	
		float delay = 0.25f;
		float time = 0.5f;
		LeanTweenType ease = LeanTweenType.easeInOutSine;
		LeanTween.scale(transformVictory, new Vector3(1f, 1f, 1f), time).setDelay(delay).setEase(ease).setIgnoreTimeScale(true);
		LeanTween.move(transformVictory, transformSlot[actualVictories - 1].anchoredPosition, time).setDelay(delay).setEase(ease).setIgnoreTimeScale(true).setOnComplete(FinishedSpawningVictory);

	}

	private void FinishedSpawningVictory()
    {
		float time = 0.4f;
		// Ping-pong once: grows to 1.5 and back while the colour goes white to yellow and back,
		// about 0.8 s.
		LeanTween.scale(imageVictory.gameObject, new Vector3(1.5f, 1.5f, 1.5f), time).setEase(LeanTweenType.easeInOutSine).setLoopPingPong(1).setIgnoreTimeScale(true);
		LeanTween.value(imageVictory.gameObject, Color.white, Color.yellow, time).setOnUpdate((Color val) => imageVictory.color = val).setLoopPingPong(1).setIgnoreTimeScale(true).setOnComplete(FinishedSpawnAnimation);

		// The reward is checked after the token lands, so the last slot lights before clearing.
		CheckSpawnReward();
	}

	private void FinishedSpawnAnimation()
    {
        if (isChestCleared)
        {
			// One clear per 0.2 s after 0.5 s, last slot first; with goal 6, slot 5 clears at 0.5
			// s and slot 0 at 1.5 s. HideSlot decrements the shared index, so the delays only set
			// the order.
			slotCounterHide = victoriesRequired - 1;
			for (int i = 0; i < victoriesRequired; ++i)
            {
				LeanTween.delayedCall(0.5f + (0.2f * i), HideSlot).setIgnoreTimeScale(true);
			}
        }

		isShowing = true;
    }

	private void HideSlot()
    {
        // The first clear also hides the token.
        if (slotCounterHide == victoriesRequired - 1)
        {
            if (transformVictory != null)
            {
				transformVictory.gameObject.SetActive(false);
			}
        }

        if (imageSlot[slotCounterHide] != null)
        {
			imageSlot[slotCounterHide].sprite = spriteSlotOff;
        }

		slotCounterHide--;
    }

	private void CheckSpawnReward()
    {
		if (actualVictories >= victoriesRequired)
        {
			// Both the in-memory count and the stored key go back to zero.
			actualVictories = 0;
			isChestCleared = true;

			if (SceneManager.GetActiveScene().name == "MainScene")
            {
				// Adds the gems and logs the earning with the current wave and amount range.
				PlayerPrefsController.playerGems += ConfigPrefsController.rewardWavesGems;
				stationEngineFirebase.SendCustomAnalitic(AnaliticConstants.EARN_HARD, AnaliticConstants.HARD_EARN_SOURCE, "Waves", AnaliticConstants.CURRENT_WAVE, PlayerPrefsController.playerWave.ToString(), AnaliticConstants.HARD_AMOUNT_RANGE, AnaliticConstants.GetRangeHard(ConfigPrefsController.rewardWavesGems));
				PlayerPrefs.SetInt("playerVictories", 0);

				GameObject rewardCrystalPrefab = (GameObject)Instantiate(Resources.Load("Canvas/CanvasCrystalReward"));
				RewardAnimation rewardAnimation = rewardCrystalPrefab.GetComponent<RewardAnimation>();
                rewardAnimation.SetData(ConfigPrefsController.rewardWavesGems);

                UIController uiController = StationInjector.the.InjectInstance<UIController>();
                uiController.UpdateUIGems();
			}
            else if (SceneManager.GetActiveScene().name == "MapScene")
            {
				PlayerPrefs.SetInt("playerVictoriesMap", 0);
				GameObject chestPrefab = (GameObject)Instantiate(Resources.Load("Canvas/Chest/BronzeChest"));
				ChestController chestController = chestPrefab.GetComponent<ChestController>();
				chestController.Initialize();
			}

			// Persists the reset count.
			PlayerPrefs.Save();
			IsRequiredIdleScreen = false;
		}
	}
	#endregion // VISIBILITY

	#region UPDATE_METHODS
	private void Update()
    {
        if (isShowing)
        {
			// Unscaled time, so the auto-hide also runs while the game is paused.
			showTimeCounter += Time.unscaledDeltaTime;
            if (showTimeCounter >= showTimeLimit)
            {
				Hide();
            }
        }
	}
	#endregion // UPDATE_METHODS

	private void OnDestroy()
    {
        StationInjector.the.RemoveObject<VictoriesUI>();
    }
}
