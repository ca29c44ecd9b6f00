public enum ChallengeEnemyLevel
{
    Basic, Advanced
}
