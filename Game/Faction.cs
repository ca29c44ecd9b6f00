public enum Faction
{
	Italian, Gallic, Iberian, Carthaginian
}
