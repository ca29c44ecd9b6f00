/*
 * The challenge HUD. Each frame it moves the power-bar glow to the edge of the fill, drains the
 * wave timer bar, and opens the pause menu on Escape. Life slots follow the manager's life count;
 * the manager's playerLives setter calls UpdateLifeSlots. The controller registers itself in Awake
 * so the manager can find it, and it hides the pause button when the game ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeUIController : MonoBehaviour
{
    public Image archerPowerFill;
    public Image waveTimerFill;

    public RectTransform archerPowerFillEffect;

    public float fillEffectOffset = 122f;

    public GameObject pauseButton;

    public GameObject[] lifeSlot;

    private ChallengeConfigurableSpawner challengeConfigurableSpawner;
    private ChallengeGameManager gameManager;

    private void Awake()
    {
        StationInjector.the.SetObject<ChallengeUIController>(this);
    }

    // Use this for initialization
    void Start()
    {
        // The spawner reaches this class through SetConfigurableSpawner; until then the field is
        // null and the timer bar is left alone.
        StationInjector.the.TryOrDelegateInjection<ChallengeConfigurableSpawner>(SetConfigurableSpawner);
        gameManager = StationInjector.the.InjectInstance<ChallengeGameManager>();

        gameManager.onGameEnd.AddCallback(DisablePauseButton);

        UpdateLifeSlots();
    }

    private void SetConfigurableSpawner(object instance)
    {
        challengeConfigurableSpawner = (ChallengeConfigurableSpawner)instance;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateBarFill();
        TryUpdateWaveDurationFill();
        TryPauseGame();
    }

    public void UpdateLifeSlots()
    {
        for(int i = 0;i < lifeSlot.Length; i++)
        {
            // Slot i is shown when lives ≥ i+1: with 2 lives and 3 slots, slots 0 and 1 are shown
            // and slot 2 is hidden.
            lifeSlot[i].SetActive(gameManager.playerLives >= i + 1);
        }
    }

    private void UpdateBarFill()
    {
        // The glow's x is fill × bar width − offset: a fill of 0.5 on a 400-wide bar with offset
        // 122 puts it at 78.
        archerPowerFillEffect.anchoredPosition = new Vector3((archerPowerFill.fillAmount * archerPowerFill.rectTransform.rect.width) - fillEffectOffset,
                                                             archerPowerFillEffect.localPosition.y, 0);
    }

    private void TryUpdateWaveDurationFill()
    {
        if(challengeConfigurableSpawner != null && challengeConfigurableSpawner.waveConfiguration != null)
        {
            // The fill starts at 1 and drops as waveSpawnCounter nears the wave's duration.
            waveTimerFill.fillAmount = 1 - challengeConfigurableSpawner.waveSpawnCounter / challengeConfigurableSpawner.waveConfiguration.duration;
        }
    }

    private void TryPauseGame()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OpenPauseMenu();
        }
    }

    public void OpenPauseMenu()
    {
        // Pausing is refused while another small window, such as the lose screen or the pause
        // window, is open.
        if (!Touch_Battle.IsWindowSmallOpen)
        {
            // Time scale is set to 0 before the window is created; the window keeps it at 0 while
            // it is open.
            Time.timeScale = 0;
            Instantiate(Resources.Load("Windows/CanvasChallengePause"));
        }
    }

    private void DisablePauseButton()
    {
        pauseButton.SetActive(false);
    }

    private void OnDestroy()
    {
        // The null check covers the case where OnDestroy runs without Start having fetched the
        // manager.
        if(gameManager != null)
        {
            gameManager.onGameEnd.RemoveCallback(DisablePauseButton);
        }
        
        StationInjector.the.RemoveObject<ChallengeUIController>();
    }
}
