public enum CityTerrain
{
	Plains, Forest, Desert
}
