public enum WorldScreen
{
	Main, Attack, Defend, Idle
}
