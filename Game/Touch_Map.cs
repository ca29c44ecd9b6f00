public static class Touch_Map
{
	public static bool IsWindowOpen;
}
