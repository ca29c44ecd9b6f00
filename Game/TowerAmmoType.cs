public enum TowerAmmoType
{
	Arrow, Fire
}
