public static class Touch_Battle
{
	public static bool IsWindowSmallOpen;
	public static bool IsWindowBigOpen;
}
