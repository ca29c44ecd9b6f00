using UnityEngine;

public class ChallengeEnemyData : ScriptableObject
{
    public float maxHealth = 1f;
    public float shieldMaxHealth;
    public float speed = 1f;
    public float shieldSpeedModifier = 1f;
    public Vector2 shieldSize;
    public RuntimeAnimatorController animatorController;
    public RuntimeAnimatorController aditionalAnimatorController;
}
