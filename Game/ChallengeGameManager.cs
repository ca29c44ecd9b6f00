/*
 * Tracks one challenge round by counting expired units against the wave total and holding the
 * player's remaining lives. Both property setters re-check the outcome, so the first change that
 * wins or loses sends analytics, shows a result canvas, plays a sound, sets waveFinished and then
 * dispatches onGameEnd. The manager registers itself with StationInjector in Awake so that other
 * components can fetch it in their Start, and it removes itself in OnDestroy. LoadMain and
 * ResetScene either leave the challenge or reload it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChallengeGameManager : MonoBehaviour
{

    [HideInInspector]
    /// <summary>
    /// Variable that represent the Siege insentive check.
    /// If this variable is set to true any event that occurs when the
    /// set of enemies are defeted will be ignored.
    /// </summary>
    public bool waveFinished;

    public StationSignal onUnitExpired = new StationSignal();

    public StationSignal onGameEnd = new StationSignal();

    [HideInInspector]
    public int waveTotalUnits;

    private AudioSource audioSource;
    public SoundPool victorySound;
    public SoundPool lossSound;

    private int _unitsExpired;
    private int _playerLives;

    private TavernController tavernController;
    private ChallengeUIController challengeUIController;
    private MusicController musicController;
    private StationEngineFirebase stationEngineFirebase;

    public static bool invertInput
    {
        get
        {
            // When the key has never been saved the default is 1, so input starts out inverted.
            return PlayerPrefs.GetInt(INVERT_INPUT_KEY, 1) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(INVERT_INPUT_KEY, value ? 1 : 0);
        }
    }

    public const string INVERT_INPUT_KEY = "ChallengeInvertInput";

    public int unitsExpired
    {
        get
        {
            return _unitsExpired;
        }
        set
        {
            // The event is dispatched before the outcome check, so listeners such as the tutorial
            // already see the new count when they run, even if the same call then ends the wave.
            _unitsExpired = value;
            onUnitExpired.Dispatch();
            CheckGameCondition();
        }
    }

    public int playerLives
    {
        get
        {
            return _playerLives;
        }
        set
        {
            // Lives are clamped at zero: taking 3 from 1 life stores 0, which leads to defeat. The
            // UI controller is only fetched in Start, so it can still be null here.
            _playerLives = Mathf.Max(value, 0);
            if (challengeUIController != null)
            {
                challengeUIController.UpdateLifeSlots();
            }
            CheckGameCondition();
        }
    }

    private bool haveAllUnitsExpired
    {
        get
        {
            // The comparison uses >=, so going past the total also counts. Until StartWave is
            // called waveTotalUnits is 0, so any setting of unitsExpired in that time counts as
            // all units expired.
            return unitsExpired >= waveTotalUnits;
        }
    }

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        tavernController = StationInjector.the.InjectInstance<TavernController>();
        musicController = StationInjector.the.InjectInstance<MusicController>();
        stationEngineFirebase = StationInjector.the.InjectInstance<StationEngineFirebase>();

        // The backing fields are written directly so that setting up does not dispatch events or
        // run the outcome check.
        _unitsExpired = 0;
        _playerLives = ConfigPrefsController.challengeLives;

        // Registering in Awake lets other scripts inject this manager from their own Start.
        StationInjector.the.SetObject<ChallengeGameManager>(this);
    }

    // Use this for initialization
    private void Start()
    {
        // The UI controller registers itself in its own Awake, so it can only be fetched safely
        // from Start.
        challengeUIController = StationInjector.the.InjectInstance<ChallengeUIController>();

        // The wave index is zero-based, so index 0 sends "firstPlayArcherLevel1".
        stationEngineFirebase.SendUniqueAnalitic("firstPlayArcherLevel" + (tavernController.challengeWaveIndex + 1), Mathf.NegativeInfinity);
    }

    public void StartWave(int waveUnitCount)
    {
        // Resets the count without the setter, so no expiry event fires and no outcome check runs.
        _unitsExpired = 0;
        waveTotalUnits = waveUnitCount;
    }

    private void SetVictory()
    {
        stationEngineFirebase.SendCustomAnalitic("miniGameCompleted",
            new string[] { "questNumber", "currentWave" },
            new string[] { (tavernController.challengeWaveIndex + 1).ToString(), PlayerPrefsController.playerWave.ToString() });
        Instantiate(Resources.Load("Canvas/Message/CanvasWin"));

        // After a victory the game returns to the main scene by itself after 2 seconds; after a
        // defeat it waits for the lose canvas buttons.
        LeanTween.delayedCall(2, LoadMain);

        tavernController.hasWonDaily = 1;
        tavernController.challengesCompleted++;

        if (PlayerPrefsController.isSfx)
        {
            audioSource.PlayOneShot(victorySound.GetRandomSound(), AudioPrefsController.volumeUI * AudioPrefsController.volumeMaster * victorySound.volumeModifier);
        }
        // Set last, because CheckGameCondition reads this flag right afterwards to decide whether
        // to dispatch onGameEnd.
        waveFinished = true;
    }

    private void SetDefeat()
    {
        stationEngineFirebase.SendCustomAnalitic("miniGameFail",
            new string[] { "questNumber", "currentWave" },
            new string[] { (tavernController.challengeWaveIndex + 1).ToString(), PlayerPrefsController.playerWave.ToString() });
        Instantiate(Resources.Load("Canvas/Message/CanvasChallengeLose"));

        if (PlayerPrefsController.isSfx)
        {
            audioSource.PlayOneShot(lossSound.GetRandomSound(), AudioPrefsController.volumeUI * AudioPrefsController.volumeMaster * lossSound.volumeModifier);
        }

        waveFinished = true;
    }

    public void LoadMain()
    {
        musicController.ChangeTrack(0, -1);
        // When no StationEngine instance is registered, the challenge scene is reloaded instead of
        // MainScene.
        if(!StationInjector.the.HasInstance<StationEngine>())
        {
            ResetScene();
        }
        else
        {
            SceneManager.LoadScene("MainScene");
        }
    }

    public void ResetScene()
    {
        stationEngineFirebase.SendCustomAnalitic("miniGameStarted",
            new string[] { "questNumber", "currentWave" },
            new string[] { (tavernController.challengeWaveIndex + 1).ToString(), PlayerPrefsController.playerWave.ToString() });
        SceneManager.LoadScene("DailyMissionScene"); 
    }

    private void CheckGameCondition()
    {
        if(!waveFinished)
        {
            // Victory needs at least one life left, so a wave whose last unit expires on the same
            // call that lives reach 0 ends in defeat.
            if(_playerLives > 0 && haveAllUnitsExpired)
            {
                SetVictory();
            }
            else if(_playerLives <= 0)
            {
                SetDefeat();
            }

            // onGameEnd fires only on the call that ended the wave, because later calls skip this
            // whole block.
            if(waveFinished)
            {
                onGameEnd.Dispatch();
            }
        }
    }

    private void OnDestroy()
    {
        StationInjector.the.RemoveObject<ChallengeGameManager>();
    }
}
