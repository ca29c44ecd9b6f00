/*
 * Challenge condition met once the number of won waves saved in PlayerPrefs reaches valueNeeded;
 * it can always be offered.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "WinWaves", menuName = "Game/MissionConditions/WinWaves")]
public class WinWaveChallengeCondition : AbstractChallengeCondition {

    public int valueNeeded = 5;

    private int wavesWon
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

    public override bool CheckCondition()
    {
        return wavesWon >= valueNeeded;
    }

    public override void Init(bool restartValue = false)
    {
        if (restartValue)
        {
            wavesWon = 0;
        }
        // Subscribes once, so repeated Init calls don't count one won wave twice.
        if (StationEventHandler.onWaveWon.HasCallback(OnWaveWon) == false)
        {
            StationEventHandler.onWaveWon.AddCallback(OnWaveWon);
        }
        // A saved count that already meets the goal is checked at once.
        TryCompleteCondition();
    }

    public override int GetValueNeeded()
    {
        return valueNeeded;
    }

    public override float GetProgress()
    {
        // The float cast keeps 2 of 5 from truncating to 0, giving 0.4.
        return (float)wavesWon / valueNeeded;
    }

    protected override void ConditionCompleted()
    {
        StationEventHandler.onWaveWon.RemoveCallback(OnWaveWon, false);
    }
    
    /// <summary>
    /// How to display this challenge condition.
    /// </summary>
    public override string GetDescriptionText()
    {
        // With 4 of 5 waves won, remainingTimes is 1 and the singular description key is chosen.
        int remainingTimes = valueNeeded - wavesWon;
        return remainingTimes != 1 ? string.Format(I2.Loc.ScriptLocalization.Get(conditionDescriptionKey), StationFormatter.FormatNumber(remainingTimes, "###")) : string.Format(I2.Loc.ScriptLocalization.Get(singularDescriptionKey),StationFormatter.FormatNumber(remainingTimes,"###"));
    }

    public override bool CheckCanBeSet()
    {
        return true;
    }

    public void OnWaveWon()
    {
        wavesWon ++;
        TryCompleteCondition();
    }
}
