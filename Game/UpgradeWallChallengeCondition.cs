/*
 * Challenge condition that counts wall upgrades and is met once the saved count reaches
 * valueNeeded. Init hooks OnUpgradeWall to StationEventHandler.onUpgradeWall, each upgrade bumps
 * the count, and ConditionCompleted drops the hook.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "UpgradeWall", menuName = "Game/MissionConditions/UpgradeWall")]
public class UpgradeWallChallengeCondition : AbstractChallengeCondition {

    public int valueNeeded = 2;

    /// <summary>
    /// CheckCanBeSet allows this condition only while PlayerPrefsController.WallLvl is within
    /// minLvlReq to maxLvlReq, with both ends included.
    /// </summary>
    public int minLvlReq = 10;
    public int maxLvlReq = 70;

    /// <summary>
    /// Stored in PlayerPrefs under SAVED_VALUE_KEY_INT, so the count survives restarts and starts
    /// at 0 when nothing is saved.
    /// </summary>
    private int upgradeCounter
    {
        get
        {
            return PlayerPrefs.GetInt(SAVED_VALUE_KEY_INT, 0);
        }
        set
        {
            PlayerPrefs.SetInt(SAVED_VALUE_KEY_INT, value);
        }
    }
    
    public override void Init(bool restartValue = false)
    {

        if (restartValue)
        {
            upgradeCounter = 0;
        }
        // The check stops a repeated Init from subscribing twice, which would count one upgrade
        // twice.
        if (StationEventHandler.onUpgradeWall.HasCallback(OnUpgradeWall) == false)
        {
            StationEventHandler.onUpgradeWall.AddCallback(OnUpgradeWall);
        }
        TryCompleteCondition();
    }

   public override bool CheckCanBeSet()
   {
        return PlayerPrefsController.WallLvl >= minLvlReq && PlayerPrefsController.WallLvl <= maxLvlReq;
   }

    /// <summary>
    /// Checks if the challenge is completed.
    /// </summary>
    /// <returns><c>true</c>, if the challenge is completed, <c>false</c> otherwise.</returns>
    public override bool CheckCondition()
    {
        return upgradeCounter >= valueNeeded;
    }

    /// <summary>
    /// How to display this condition description.
    /// </summary>
    public override string GetDescriptionText()
    {
        // With valueNeeded 2 and one upgrade done, remainingTimes is 1 and the singular key is
        // used; any other value, including 0 or a negative one, uses the plural key.
        int remainingTimes = valueNeeded - upgradeCounter;
        return remainingTimes != 1 ? string.Format(I2.Loc.ScriptLocalization.Get(conditionDescriptionKey), StationFormatter.FormatNumber(remainingTimes, "###")) : string.Format(I2.Loc.ScriptLocalization.Get(singularDescriptionKey), StationFormatter.FormatNumber(remainingTimes, "###"));
    }

    public override int GetValueNeeded()
    {
        return valueNeeded;
    }

    protected override void ConditionCompleted()
    {
        StationEventHandler.onUpgradeWall.RemoveCallback(OnUpgradeWall, false);
    }

    public void OnUpgradeWall()
    {
        upgradeCounter++;
        TryCompleteCondition();
    }

    public override float GetProgress()
    {
        return (float)upgradeCounter / valueNeeded;
    }
}
