// Replacement for LeanTween: the easing curves the game uses.
public enum LeanTweenType
{
	linear,
	easeOutSine,
	easeInOutSine,
	easeInElastic,
	easeOutElastic
}
