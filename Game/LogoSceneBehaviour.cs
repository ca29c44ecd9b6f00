using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LogoSceneBehaviour : MonoBehaviour {

	public Image logoImage;
	public Image textImage;
	public Color colorOff = Color.black;
	public Color colorOn = Color.black;
	public Vector3 finalScale = new Vector3 (1, 1, 1);
	public float fadeTime = 1.0f;
	public float sceneChangeDelay = 0.2f;
	public float logoSoundDelay = 0.45f;
	public float logoSoundVolume = 0.2f;


	public LeanTweenType easingType;
	public AudioSource logoSoundSource;


	AsyncOperation loadAsyncOperation;


	void Start () {

		logoImage.color = colorOff;
		textImage.color = Color.black;
		LeanTween.delayedCall (logoSoundDelay, PlayLogoSound); //Comment this line to disable sound.
		LeanTween.value (gameObject, colorOff, colorOn, fadeTime).setOnUpdate((Color val) => { logoImage.color = val; }).setEase(easingType);
		// Only the scale tween drives the chain of callbacks, so the color fade must keep the same
		// fadeTime.
		LeanTween.scale (logoImage.rectTransform, finalScale, fadeTime).setOnComplete(AnimationCompleted);
		// Loading starts at once so it overlaps the animation; activation waits until
		// UnlockSceneChange.
		loadAsyncOperation = SceneManager.LoadSceneAsync ("SplashScene");
		loadAsyncOperation.allowSceneActivation = false;
		DontDestroyOnLoad (logoSoundSource.gameObject); //This line is here to  prevent destroying the gameobject we use to play audio.
	}


	void AnimationCompleted () {

		LeanTween.value (gameObject, colorOff, colorOn, fadeTime).setOnUpdate((Color val) => { textImage.color = Color.black; }).setEase(easingType).setOnComplete(TextAnimationCompleted);
	}


	void TextAnimationCompleted () {

		LeanTween.delayedCall (sceneChangeDelay, UnlockSceneChange); //Change scene with a delay, since automatic scene change is disabled.
	}

	void PlayLogoSound () { //Play sound if enabled.

		if (logoSoundSource.gameObject.activeSelf) {
			// While activation is held, progress stops at 0.9, so volume ranges from
			// logoSoundVolume down to a tenth of it; e.g. 0.2 * (1 - 0.9) = 0.02.
			logoSoundSource.volume = logoSoundVolume * (1 - loadAsyncOperation.progress); //If the scene is loaded already, sound takes too much time to play, so we use the remaining time automatically here.
			logoSoundSource.Play ();
		}
	}


	void UnlockSceneChange () {

		loadAsyncOperation.allowSceneActivation = true;
	}
}
