public static class StationEventHandler
{
	public static readonly StationSignal onWaveWon = new StationSignal();
	public static readonly StationSignal onUpgradeWall = new StationSignal();
}
