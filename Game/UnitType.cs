public enum UnitType
{
	None, Melee, Spear, Mounted, Ranged
}
