// DailyMissionScene: the archer mini-game's objects as its scripts use them, with the services they inject.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static partial void BuildDailyMission()
	{
		GameObject engine;
		GameObject services = Services(out engine);
		services.AddComponent<TavernController>();
		services.AddComponent<GlobalSFX>();
		services.AddComponent<AudioSource>();
		services.AddComponent<MusicController>().tracks = new[] { new AudioClip { name = "music_main", length = 60f } };

		GameObject manager = Make("ChallengeGameManager");
		manager.AddComponent<AudioSource>();
		ChallengeGameManager game = manager.AddComponent<ChallengeGameManager>();
		game.victorySound = Pool("sfx_victory");
		game.lossSound = Pool("sfx_loss");

		GameObject ui = Make("ChallengeUI");
		ChallengeUIController controller = ui.AddComponent<ChallengeUIController>();
		GameObject bar = Make("PowerBar", ui.transform);
		controller.archerPowerFill = Make("Fill", bar.transform).AddComponent<Image>();
		controller.archerPowerFill.rectTransform.sizeDelta = new Vector2(244f, 30f);
		controller.archerPowerFillEffect = (RectTransform)Make("FillEffect", bar.transform).transform;
		controller.waveTimerFill = Make("WaveTimer", ui.transform).AddComponent<Image>();
		controller.pauseButton = Make("PauseButton", ui.transform);
		controller.pauseButton.AddComponent<Button>();
		controller.lifeSlot = new GameObject[ConfigPrefsController.challengeLives];
		for (int i = 0; i < controller.lifeSlot.Length; i++)
		{
			controller.lifeSlot[i] = Make("LifeSlot" + i, ui.transform);
			controller.lifeSlot[i].AddComponent<Image>();
		}

		GameObject archer = Make("Archer");
		archer.transform.position = new Vector3(-2f, 1f, 0f);
		archer.AddComponent<AudioSource>();
		ChallengeArcherBehaviour bow = archer.AddComponent<ChallengeArcherBehaviour>();
		bow.torsoObject = Make("Torso", archer.transform);
		bow.archerTorsoAnimator = bow.torsoObject.AddComponent<Animator>();
		bow.archerReloadAnimation = new AnimationClip { name = "ArcherReload" };
		bow.arrowSpawnPosition = Make("ArrowSpawnPosition", archer.transform).transform;
		bow.arrowSpawnPosition.localPosition = new Vector3(0.5f, 0.5f, 0f);
		bow.arrowTrayectoryCutoff = Make("TrayectoryCutoff", archer.transform).transform;
		bow.arrowTrayectoryCutoff.localPosition = new Vector3(0f, -1f, 0f);
		bow.trayectoryLineRenderer = Make("Trayectory", archer.transform).AddComponent<LineRenderer>();
		bow.lineMaterial = new Material { name = "TrayectoryLine" };
		bow.arrowPrefab = (GameObject)Resources.Load("Challenge/ChallengeArrow");
		bow.arrowHolder = Make("Arrows");
		bow.arrowFireSpeed = 20f;
		bow.arrowPowerImage = controller.archerPowerFill;
		bow.powerBarTransform = (RectTransform)bar.transform;
		bow.sfxBowReload = Pool("sfx_bow_reload");
		bow.sfxBowFireStart = Pool("sfx_bow_fire_start");

		GameObject spawner = Make("Spawner");
		spawner.transform.position = new Vector3(20f, 0f, 0f);
		spawner.AddComponent<ChallengeConfigurableSpawner>();

		GameObject tutorial = Make("Tutorial");
		ChallengeTutorialController steps = tutorial.AddComponent<ChallengeTutorialController>();
		steps.challengeSpawner = spawner.GetComponent<ChallengeConfigurableSpawner>();
		steps.tutorialEndDialogTextKey = "TAVERN/tutorial_end";
		steps.dummySpawnPoint = Make("DummySpawnPoint").transform;
		steps.dummySpawnPoint.position = new Vector3(8f, 0f, 0f);

		GameObject barrier = Box("Barrier", new Vector3(0f, 1f, 0f), new Vector3(0.5f, 4f, 10f), "ChallengeBarrier", 0);
		barrier.GetComponent<BoxCollider>().isTrigger = true;
		GameObject floor = Box("Floor", new Vector3(0f, -0.5f, 0f), new Vector3(80f, 1f, 10f), "Floor", 8);

		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<ChallengeCameraHandler>();

		Activate(engine, services, manager, ui, archer, bow.arrowHolder, tutorial, steps.dummySpawnPoint.gameObject, barrier, floor, camera);
	}

	static SoundPool Pool(string clip)
	{
		return new SoundPool { clips = new[] { new AudioClip { name = clip } } };
	}

	static GameObject Box(string name, Vector3 position, Vector3 size, string tag, int layer)
	{
		GameObject go = Make(name);
		go.transform.position = position;
		go.tag = tag;
		go.layer = layer;
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}
}
