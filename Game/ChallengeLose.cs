/*
 * Shows the challenge defeat screen by fading its images and text from fully transparent to opaque
 * white. While it is open it sets Touch_Battle.IsWindowSmallOpen, which keeps the pause menu from
 * opening. Its buttons clear that flag and hand off to the manager to leave the challenge or
 * restart it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChallengeLose : MonoBehaviour
{
    public Image imageBackground;
    public Image imageSkull;
    public Image imageBow;
    public Text textDefeat;

    private ChallengeGameManager challengeGameManager;

    //-- Animation
    private Color colorOff = new Color(0f, 0f, 0f, 0f);
    private Color colorOn = new Color(1f, 1f, 1f, 1f);

    public LeanTweenType leantweenAppearAnimation = LeanTweenType.easeInOutSine;
    public float animationAppearTime = 0.5f;

    public float animationDelayTime = 0.5f;

    public LeanTweenType leantweenDessappearAnimation = LeanTweenType.easeInOutSine;
    public float animationDessappearTime = 0.5f;


    private void Awake()
    {
        imageBackground.color = colorOff;
        imageSkull.color = colorOff;
        imageBow.color = colorOff;
        textDefeat.color = colorOff;

        // The fade starts right after the colours are cleared, so the screen is never shown at
        // full colour before the tween begins.
        AnimationStepA();
    }

    private void Start()
    {
        challengeGameManager = StationInjector.the.InjectInstance<ChallengeGameManager>();
        // This flag blocks ChallengeUIController.OpenPauseMenu while the lose screen is up.
        Touch_Battle.IsWindowSmallOpen = true;
    }

    void AnimationStepA()
    {

        // The fade ignores time scale, so it still plays if the game is paused.
        LeanTween.value(this.gameObject, Color, colorOff, colorOn, animationAppearTime).
        setEase(leantweenAppearAnimation).
        setIgnoreTimeScale(true);
      
    }

    void Color(Color val)
    {
        imageBackground.color = val;
        imageSkull.color = val;
        imageBow.color = val;
        textDefeat.color = val;

    }

    public void LoadMain()
    {
        // The flag is cleared before the scene changes, so it does not stay set afterwards.
        Touch_Battle.IsWindowSmallOpen = false;
        challengeGameManager.LoadMain();
    }

    public void ResetChallenge()
    {
        Touch_Battle.IsWindowSmallOpen = false;
        challengeGameManager.ResetScene();
    }
}
