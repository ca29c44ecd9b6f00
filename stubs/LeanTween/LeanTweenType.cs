// Replacement for LeanTween: the easing curves the game uses (and their near siblings).
public enum LeanTweenType
{
	linear,
	easeInSine,
	easeOutSine,
	easeInOutSine,
	easeOutQuad,
	easeInOutQuad,
	easeInElastic,
	easeOutElastic
}
