/*
 * The challenge pause window. While it is open it sets IsWindowSmallOpen and keeps time scale at
 * 0. It offers an invert-input toggle, which is stored through the manager's static property.
 * Reset and Back each open a confirm dialog first, and every way out clears the flag and sets time
 * scale back to 1.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Order 1 makes this script's Start and Update run after scripts at the default order 0.
/// </summary>
[DefaultExecutionOrder(1)]
public class ChallengeUIPause : MonoBehaviour
{
    private ChallengeGameManager challengeGameManager;
    private UIInteractableDialog confirmDialog;

    public Toggle invertToggle;

    private void Start()
    {
        challengeGameManager = StationInjector.the.InjectInstance<ChallengeGameManager>();
        Touch_Battle.IsWindowSmallOpen = true;
        // The toggle shows the saved setting, which defaults to inverted.
        invertToggle.isOn = ChallengeGameManager.invertInput;
    }

    public void SetInvertInput(Toggle toggle)
    {
        ChallengeGameManager.invertInput = toggle.isOn;
    }

    public void ButtonResetPause()
    {
        confirmDialog = UIInteractableDialog.CreateGenericDialogInteractable("TAVERN/ui_reset", "TAVERN/ui_reset_confirm", "TAVERN/ui_reset", "NORMAL/cancel", 350, 250, false);
        confirmDialog.onAcceptDialog.AddSingleCallback(ResetChallenge);
        confirmDialog.onCancelDialog.AddSingleCallback(CloseConfirmDialog);
    }

    public void ButtonBackPause()
    {
        confirmDialog = UIInteractableDialog.CreateGenericDialogInteractable("TAVERN/ui_back", "TAVERN/ui_exit_confirm", "TAVERN/ui_back", "NORMAL/cancel", 350, 250, false);
        confirmDialog.onAcceptDialog.AddSingleCallback(LoadMain);
        confirmDialog.onCancelDialog.AddSingleCallback(CloseConfirmDialog);
    }

    public void LoadMain()
    {
        Touch_Battle.IsWindowSmallOpen = false;
        // Time scale is global and carries over when a scene loads, so it must be set back to 1
        // before leaving.
        Time.timeScale = 1.0f;
        CloseConfirmDialog();
        challengeGameManager.LoadMain();
    }

    public void ResetChallenge()
    {
        Touch_Battle.IsWindowSmallOpen = false;
        Time.timeScale = 1.0f;
        challengeGameManager.ResetScene();
    }

    public void CloseConfirmDialog()
    {
        // confirmDialog holds whichever dialog was opened last.
        Destroy(confirmDialog.gameObject);
    }

    public void CloseWindow()
    {
        Touch_Battle.IsWindowSmallOpen = false;
        Time.timeScale = 1;
        Destroy(gameObject);
    }
    
    void Update()
    {
        // Pausing is re-applied every frame the flag is set, in case something else changed the
        // time scale.
        if (Touch_Battle.IsWindowSmallOpen && Time.timeScale != 0)
        {
            Time.timeScale = 0;
        }
        if (Input.GetKeyDown(KeyCode.Escape) && Touch_Battle.IsWindowSmallOpen)
        {
            CloseWindow();
        }
    }
}
