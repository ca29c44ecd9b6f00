public enum ChestGrade
{
	Bronze, Silver, Gold
}
