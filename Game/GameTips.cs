/*
 * Tip asset holding localization keys for a tip's body and title, returned translated and
 * uppercased.
 */
using UnityEngine;

[CreateAssetMenu(menuName ="UI/Tip")]
public class GameTips : ScriptableObject
{
	[TextAreaAttribute]
	public string tipBodyTranslation;

	[TextAreaAttribute]
	public string tipTitleTranslation;

	[HideInInspector]
	public string tip = string.Empty;

	public string TranslateTip()
	{
		// Only the body result is kept in tip; the title is fetched fresh on each call.
		tip = I2.Loc.ScriptLocalization.Get(tipBodyTranslation).ToUpper();
		return tip;
	}

	public string TranslateTitle()
	{
		return I2.Loc.ScriptLocalization.Get(tipTitleTranslation).ToUpper();
	}
}
