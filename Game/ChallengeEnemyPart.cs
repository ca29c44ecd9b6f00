public enum ChallengeEnemyPart
{
    Body, Head, Legs, Shield, CriticalHitpoint
}
