/*
 * Runs a one-time tutorial before the real spawner starts. On the first play it sets the manager's
 * wave total to 3 and listens for unit expiries. StartDummyTutorial, called from outside, spawns a
 * simple dummy after a delay; the first expiry spawns a shield dummy, and the second saves the
 * done flag, unsubscribes and ends the tutorial after tutorialEndTime. Ending shows a dialog
 * unless the tutorial was skipped, turns on the spawner and destroys this object. The done flag is
 * kept in PlayerPrefs.
 */
using UnityEngine;

public class ChallengeTutorialController : MonoBehaviour
{
    private const string TARGET_DUMMY_SIMPLE_PATH = "Challenge/ChallengeEnemyTargetDummySimple";
    private const string TARGET_DUMMY_SHIELD_PATH = "Challenge/ChallengeEnemyTargetDummyShield";

    public const string CHALLENGE_TUTORIAL_DONE = "ChallengeTutorialDone";

    public ChallengeConfigurableSpawner challengeSpawner;

    private ChallengeGameManager challengeGameManager;

    public string tutorialEndDialogTextKey;

    public Transform dummySpawnPoint;

    private const int DUMMY_COUNT = 2;
    private bool showEndDialog = true;
    
    public float spawnUnitDelay = 0.5f;

    public float tutorialEndTime = 1f;

    public bool challengeTutorialDone
    {
        get
        {
            return PlayerPrefs.GetInt(CHALLENGE_TUTORIAL_DONE, 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(CHALLENGE_TUTORIAL_DONE, value ? 1 : 0);
        }
    }

    private void Start()
    {
        if (!challengeTutorialDone)
        {
            InitChallengeTutorial();
        }
        else
        {
            // On later plays there is no dialog, and the spawner is turned on right away.
            showEndDialog = false;
            EndTutorial();
        }
    }

    private void EndTutorial()
    {
        if(showEndDialog)
        {
            UIGenericDialog.CreateGenericDialogTimed(tutorialEndDialogTextKey, 3, 500, 100, true);
        }
        challengeSpawner.gameObject.SetActive(true);
        Destroy(gameObject);
    }

    private void InitChallengeTutorial()
    {
        challengeGameManager =  StationInjector.the.InjectInstance<ChallengeGameManager>();
        // With a total of 3 and only DUMMY_COUNT (2) dummies, two expiries leave unitsExpired
        // below the total, so the manager does not declare a victory during the tutorial.
        challengeGameManager.StartWave(3);
        challengeGameManager.onUnitExpired.AddCallback(CheckTutorialEnd);
    }

    public void StartDummyTutorial()
    {
        LeanTween.delayedCall(spawnUnitDelay, CreateTargetDummySimple);
    }

    private void CreateTargetDummySimple()
    {
        Instantiate(Resources.Load(TARGET_DUMMY_SIMPLE_PATH) as GameObject, dummySpawnPoint);
    }

    private void CreateTargetDummyShield()
    {
        Instantiate(Resources.Load(TARGET_DUMMY_SHIELD_PATH) as GameObject, dummySpawnPoint);
    }

    private void CheckTutorialEnd()
    {
        // The manager dispatches after storing the new count, so this reads the count that
        // includes the dummy that just expired.
        if(challengeGameManager.unitsExpired == 1)
        {
            LeanTween.delayedCall(spawnUnitDelay, CreateTargetDummyShield);
        }
        else if (challengeGameManager.unitsExpired == DUMMY_COUNT)
        {
            // The flag is saved before the end delay, so leaving during that delay still marks the
            // tutorial as done.
            challengeTutorialDone = true;
            challengeGameManager.onUnitExpired.RemoveCallback(CheckTutorialEnd);
            LeanTween.delayedCall(tutorialEndTime, EndTutorial);
        }
    }
}
