public enum CatapultAmmoType
{
	Stone, Fire
}
