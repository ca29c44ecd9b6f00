public enum ChallengeEnemyType
{
    Soldier, SoldierShield, Mounted, Siege
}
