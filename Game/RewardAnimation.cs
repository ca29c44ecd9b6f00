using UnityEngine;
using UnityEngine.UI;

public class RewardAnimation : MonoBehaviour
{
	public Text textAmount;

	public void SetData(int amount)
	{
		textAmount.text = "+" + amount.ToString("###,###,##0");
		textAmount.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
		LeanTween.scale(textAmount.gameObject, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutElastic).setIgnoreTimeScale(true);
		LeanTween.delayedCall(2f, DestroyMe).setIgnoreTimeScale(true);
	}

	private void DestroyMe()
	{
		if (this != null)
		{
			Destroy(gameObject);
		}
	}
}
