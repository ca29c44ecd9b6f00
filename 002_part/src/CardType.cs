public enum CardType
{
	NONE
}
