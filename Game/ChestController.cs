/*
 * Slides a chest down from above into the centre and plays its open animation. It then spawns the
 * reward canvas and hands it this object, so the reward screen can destroy the chest later. The
 * game is paused throughout, and every tween ignores time scale.
 */
using UnityEngine;

public class ChestController : MonoBehaviour
{
	public ChestGrade chestGrade;
	public RectTransform transformChest;
	
	private Animator animatorChest;
	private GameObject canvasObjectChest;
	private AudioSource myAudioSource;

	public void Initialize()
	{
		myAudioSource = gameObject.GetComponent<AudioSource>();

		UIStoreMenu.IsSubWindowOpen = true;
		Time.timeScale = 0f;

		transformChest.anchoredPosition = new Vector2(0f, 450f);
		animatorChest = transformChest.GetComponent<Animator>();

		AnimationShowChest();

		// The sound runs on its own timer rather than waiting for the slide to finish.
		LeanTween.delayedCall(0.808f, PlaySound).setIgnoreTimeScale(true);
	}

	private void AnimationShowChest()
	{
		LeanTween.move(transformChest, Vector2.zero, 0.4f).setIgnoreTimeScale(true).setEase(LeanTweenType.linear).setOnComplete(AnimationOpenChest);
	}

	private void AnimationOpenChest()
	{
		animatorChest.SetTrigger("Open");

		LeanTween.delayedCall(1.2f, SpawnReward).setIgnoreTimeScale(true);
	}

	private void SpawnReward()
	{
		
		canvasObjectChest = Instantiate(Resources.Load<GameObject>("Canvas/Chest/CanvasChestReward"));

		ChestUI chestUI = canvasObjectChest.GetComponent<ChestUI>();
		chestUI.Initialize(gameObject, chestGrade);
	}

	private void PlaySound()
	{
		myAudioSource.Play();
	}
}
