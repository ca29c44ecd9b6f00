using UnityEngine;

public class AnimationUnlockCharacter : MonoBehaviour
{
	public GameObject[] characters;

	public void Initialize(int index)
	{
		for (int i = 0; i < characters.Length; i++)
		{
			characters[i].SetActive(i == index);
		}

		characters[index].transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
		LeanTween.scale(characters[index], new Vector3(1f, 1f, 1f), 0.6f).setEase(LeanTweenType.easeOutElastic).setIgnoreTimeScale(true);
		LeanTween.delayedCall(2.5f, DestroyMe).setIgnoreTimeScale(true);
	}

	private void DestroyMe()
	{
		if (this != null)
		{
			Destroy(gameObject);
		}
	}
}
