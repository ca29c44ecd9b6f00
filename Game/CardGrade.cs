public enum CardGrade
{
	Bronze, Silver, Gold
}
