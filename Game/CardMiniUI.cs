using UnityEngine;
using UnityEngine.UI;

public class CardMiniUI : MonoBehaviour
{
	public Button myButton;
	public Sprite[] spriteCardEffect;
	public Image imageEffect;
	public Text textValue;

	public void SetInfo(CardEffect cardEffect, float value)
	{
		imageEffect.sprite = spriteCardEffect[(int)cardEffect - 1];
		textValue.text = "+" + value.ToString("##0") + "%";
	}
}
