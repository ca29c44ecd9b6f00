public class CardBase
{
	public CardEffect CardEffect { get; private set; }
	public CardGrade CardGrade { get; private set; }

	public CardBase(CardEffect cardEffect, CardGrade cardGrade)
	{
		CardEffect = cardEffect;
		CardGrade = cardGrade;
	}
}
