using UnityEngine;

public abstract class AbstractChallengeCondition : ScriptableObject
{
    public string conditionDescriptionKey;
    public string singularDescriptionKey;

    protected string SAVED_VALUE_KEY_INT
    {
        get { return "ChallengeCondition_" + GetType().Name + "_" + name; }
    }

    public abstract void Init(bool restartValue = false);
    public abstract bool CheckCondition();
    public abstract bool CheckCanBeSet();
    public abstract int GetValueNeeded();
    public abstract float GetProgress();
    public abstract string GetDescriptionText();
    protected abstract void ConditionCompleted();

    protected void TryCompleteCondition()
    {
        if (CheckCondition())
        {
            ConditionCompleted();
        }
    }
}
