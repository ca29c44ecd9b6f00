public enum HeroeType
{
	None, Centurion, Praetorian, Legate
}
