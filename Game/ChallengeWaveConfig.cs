using UnityEngine;

public class ChallengeWaveConfig : ScriptableObject
{
    public float duration = 30f;
    public int unitCount;
    public float[] positions;
    public ChallengeEnemyType[] enemyType;
    public ChallengeEnemyLevel[] enemyLevel;
    public Faction faction;
    public float dificulty = 1f;
}
