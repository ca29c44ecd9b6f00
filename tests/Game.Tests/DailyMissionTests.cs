using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DailyMissionTests : GameTest, System.IDisposable
{
	ChallengeGameManager game;

	public DailyMissionTests()
	{
		Host.SetScreen(1920, 1080);
		Touch_Battle.IsWindowSmallOpen = false;
		ChallengeConfigurableSpawner.forcedWaveConfigIndex = -1;
	}

	public void Dispose()
	{
		Assert.Empty(Host.Errors);
	}

	void Load(bool tutorialDone = true)
	{
		PlayerPrefs.SetInt(ChallengeTutorialController.CHALLENGE_TUTORIAL_DONE, tutorialDone ? 1 : 0);
		SceneManager.LoadScene("DailyMissionScene");
		Host.Frame();
		game = Find<ChallengeGameManager>();
	}

	static T Find<T>() where T : Component
	{
		return (T)Scenes.Active(typeof(T));
	}

	static T[] All<T>()
	{
		return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	}

	// Waits the reload, aims at face (dx, y) of a target walking at speed, lets the arrow land.
	static void Shoot(Transform target, float dx, float y, float speed = 0f, int frames = 56)
	{
		Host.Run(1.05f);
		float power = Mathf.Min(1f, 0.1f + frames / 60f), x = target.position.x + dx - speed * (frames + 1) / 60f, low = -40f, high = 15f;
		for (int i = 0; i < 40; i++)
		{
			float angle = (low + high) / 2, rads = (angle + 20) * Mathf.Deg2Rad, t = (x + 1.5f) / (20 * power * Mathf.Cos(rads) + speed);
			(1.5f + 20 * power * Mathf.Sin(rads) * t - 4.905f * t * t < y ? ref low : ref high) = angle;
		}
		Host.Touch(960, 1080 - ((low + 12.5f) / 27.5f + 1) * 540);
		Host.Run(frames / 60f);
		Host.Release();
		Host.Frame();
		for (int i = 0; i < 150 && All<ChallengeArrowBehaviour>().Any(a => !a.isStucked); i++)
		{
			Host.Frame();
		}
	}

	static ChallengeEnemyBehaviour Next(string data = null)
	{
		ChallengeEnemyBehaviour unit = null;
		for (int i = 0; i < 1200 && !(unit = All<ChallengeEnemyBehaviour>().FirstOrDefault(e => e.healthBar && (data ?? e.enemyData.name) == e.enemyData.name)); i++)
		{
			Host.Frame();
		}
		return unit;
	}

	[Fact]
	public void TouchAimsByHeightChargesAndReleaseFires()
	{
		Load();
		ChallengeArcherBehaviour archer = Find<ChallengeArcherBehaviour>();
		string fired = "";
		archer.onBowFired.AddCallback(b => fired += b);
		Host.Run(1.1f);
		Host.Touch(960, 270);
		Host.Run(0.5f);
		Assert.Equal(1.25f, archer.torsoObject.transform.eulerAngles.z, 2);
		float power = archer.arrowPowerImage.fillAmount + 1 / 60f;
		Host.Release();
		Host.Frame();
		Vector2 velocity = Assert.Single(All<ChallengeArrowBehaviour>()).velocity;
		Assert.Equal(21.25f, Vector2.Angle(Vector2.right, velocity), 2);
		Assert.Equal(20 * power, velocity.magnitude, 3);

		Host.Touch(960, 270);
		Host.Run(0.3f);
		Host.Release();
		Host.Frame();
		Assert.Single(All<ChallengeArrowBehaviour>());

		ChallengeGameManager.invertInput = false;
		Host.Run(1f);
		Host.Touch(960, 270);
		Host.Run(6f);
		Assert.Equal(360 - 26.25f, archer.torsoObject.transform.eulerAngles.z, 2);
		Assert.Equal("FalseTrue", fired);
	}

	[Fact]
	public void ArrowsDoThePartsDamageAndReactionAndStickOrGo()
	{
		Load();
		ChallengeEnemyBehaviour unit = Next("Soldier");
		Shoot(unit.transform, -0.3f, 0.35f, 1.5f, 40);
		ChallengeArrowBehaviour arrow = Assert.Single(All<ChallengeArrowBehaviour>());
		Assert.Equal((unit.transform.Find("Legs"), true), (arrow.transform.parent, unit.animator.GetBool("FeetHit")));
		Assert.Equal(1 - 0.7f * arrow.damage / 2, unit.healthBar.transform.localScale.x, 3);
		float x = unit.transform.position.x;
		Host.Run(0.8f);
		Assert.Equal(x, unit.transform.position.x);
		Shoot(unit.transform, -10f, 0f, 0f, 1);
		Assert.Contains(All<ChallengeArrowBehaviour>(), a => a.transform.parent.name == "Floor");
		Shoot(unit.transform, -0.225f, 1.75f, 1.5f);
		Assert.Equal((1, true), (game.unitsExpired, GameObject.Find("HeadHitParticle(Clone)") != null));
		Host.Run(3f);
		Assert.Empty(All<ChallengeArrowBehaviour>());

		Shoot(Next("Soldier").transform, -0.225f, 1.75f, 1.5f);
		unit = Next("ShieldedSoldier");
		Shoot(unit.transform, -0.6f, 1f, 1.05f);
		Assert.Equal((unit.shieldCollider.transform, true), (All<ChallengeArrowBehaviour>().Single().transform.parent, unit.animator.GetBool("HasShield")));
		Shoot(unit.transform, -0.6f, 1f, 1.05f);
		Host.Run(0.5f);
		Assert.Equal((true, false, true, true), (unit.shieldCollider == null, unit.animator.GetBool("HasShield"), unit.shieldAnimator.transform.parent == null, unit.shieldAnimator.gameObject.activeSelf));
	}

	[Fact]
	public void SpawnerBringsTheTavernWaveOnTime()
	{
		PlayerPrefs.SetInt("challengeWaveIndex", 2);
		Load();
		ChallengeConfigurableSpawner spawner = Find<ChallengeConfigurableSpawner>();
		Host.Frame();
		Assert.Equal(("ChallengeWaveConfig_2", 4), (spawner.waveConfiguration.name, game.waveTotalUnits));
		ChallengeEnemyBehaviour unit = Assert.Single(spawner.GetComponentsInChildren<ChallengeEnemyBehaviour>());
		Assert.Equal((Faction.Iberian, ChallengeEnemyLevel.Advanced, 0.4f, 36), (unit.faction, unit.enemyLevel, unit.deathDelay, Mathf.RoundToInt(unit.maxHealth * 10)));
		Host.Run(4.9f);
		Assert.Equal((13, 1), (Mathf.RoundToInt(unit.transform.position.x), spawner.transform.childCount));
		Host.Run(10.2f);
		ChallengeEnemyBehaviour[] units = spawner.GetComponentsInChildren<ChallengeEnemyBehaviour>();
		Assert.Equal(new[] { "Soldier", "ShieldedSoldier", "Mounted", "Siege" }, units.Select(u => u.enemyData.name));
		Assert.Equal(("ChallengeEnemySiege2(Clone)", ChallengeEnemyLevel.Basic, 0f), (units[3].name, units[2].enemyLevel, units[3].deathDelay));

		ChallengeConfigurableSpawner.forcedWaveConfigIndex = 1;
		SceneManager.LoadScene("DailyMissionScene");
		Host.Run(0.1f);
		Assert.Equal("ChallengeWaveConfig_1", Find<ChallengeConfigurableSpawner>().waveConfiguration.name);
	}

	[Fact]
	public void AWaveShotDownWinsThenMain()
	{
		Load();
		TavernController tavern = Find<TavernController>();
		int shots = 0;
		for (; shots < 16 && !game.waveFinished; shots++)
		{
			ChallengeEnemyBehaviour unit = Next();
			Transform part = unit.GetComponentsInChildren<ChallengeArrowReciever>().First(r => r.name == "Head" || r.GetComponent<CapsuleCollider>()).transform;
			bool head = part.name == "Head";
			Shoot(unit.transform, part.localPosition.x - (head ? 0.225f : 0.3f), part.localPosition.y + (head ? 1.75f : 0.1f), unit.enemyData.speed * (unit.shieldCollider ? 0.7f : 1f));
		}
		Assert.Equal((3, 4, 4, 7), (game.playerLives, game.unitsExpired, game.waveTotalUnits, shots));
		Assert.NotNull(GameObject.Find("CanvasWin(Clone)"));
		Assert.Equal((1, 1), (tavern.hasWonDaily, tavern.challengesCompleted));
		Assert.False(Find<ChallengeUIController>().pauseButton.activeSelf);
		Host.Run(1.9f);
		Assert.Equal("DailyMissionScene", SceneManager.GetActiveScene().name);
		Host.Run(0.2f);
		Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void UnitsAtTheBarrierCostLivesThenTheLoseScreenFadesInForMainOrRetry()
	{
		Load();
		ChallengeUIController ui = Find<ChallengeUIController>();
		Host.Run(10f);
		Assert.Equal(0.5f, ui.waveTimerFill.fillAmount, 1);
		Host.Run(4f);
		Assert.Equal((2, 1), (game.playerLives, game.unitsExpired));
		Assert.Equal(new[] { true, true, false }, ui.lifeSlot.Select(s => s.activeSelf));
		Host.Run(4f);
		Assert.Equal((1, 2, true), (game.playerLives, game.unitsExpired, ui.pauseButton.activeSelf));
		while (!game.waveFinished)
		{
			Host.Frame();
		}
		ChallengeLose lose = Find<ChallengeLose>();
		Assert.Equal((0, 3, false, 0f, false), (game.playerLives, game.unitsExpired, ui.pauseButton.activeSelf, lose.imageSkull.color.a, ui.lifeSlot[0].activeSelf));
		Host.Run(0.25f);
		Assert.InRange(lose.textDefeat.color.a, 0.3f, 0.7f);
		Host.Run(0.3f);
		Assert.Equal(Color.white, lose.imageBackground.color);
		lose.ResetChallenge();
		Assert.Equal((false, 3), (Touch_Battle.IsWindowSmallOpen, Find<ChallengeGameManager>().playerLives));
		Load();
		game.playerLives = 0;
		Host.Frame();
		Find<ChallengeLose>().LoadMain();
		Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TutorialDummiesComeFirstOnlyOnce()
	{
		Load(false);
		ChallengeTutorialController tutorial = Find<ChallengeTutorialController>();
		GameObject spawner = tutorial.challengeSpawner.gameObject;
		tutorial.StartDummyTutorial();
		ChallengeEnemyBehaviour dummy = Next("Simple");
		Shoot(dummy.transform, -0.3f, 1.1f);
		dummy = Next("Shield");
		Shoot(dummy.transform, -0.6f, 1f);
		Shoot(dummy.transform, -0.3f, 1.1f);
		Assert.Equal((true, false), (tutorial.challengeTutorialDone, spawner.activeSelf));
		Host.Run(1f);
		Assert.Equal((true, true), (spawner.activeSelf, tutorial == null));
		Assert.Equal("Well done! Now stop the enemy wave!", Find<UIGenericDialog>().textDialog.text);
		Host.Frame();
		Assert.Equal((0, 4), (game.unitsExpired, game.waveTotalUnits));

		SceneManager.LoadScene("DailyMissionScene");
		Host.Run(0.1f);
		Assert.Equal((false, false, true), (Find<ChallengeTutorialController>(), Find<UIGenericDialog>(), Find<ChallengeEnemyBehaviour>()));
	}

	[Fact]
	public void PauseStopsTimeAndAsksBeforeLeaving()
	{
		Load();
		Host.PressKey(KeyCode.Escape);
		Host.Run(1f);
		ChallengeUIPause pause = Find<ChallengeUIPause>();
		Assert.Equal((0f, 0f, true), (Time.timeScale, Find<ChallengeConfigurableSpawner>().waveSpawnCounter, pause.invertToggle.isOn));
		pause.invertToggle.isOn = false;
		pause.SetInvertInput(pause.invertToggle);
		Assert.False(ChallengeGameManager.invertInput);
		pause.ButtonBackPause();
		UIInteractableDialog dialog = Find<UIInteractableDialog>();
		Assert.Equal("Back", dialog.textTitle.text);
		dialog.ButtonCancel();
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.Equal((true, true, 1f), (dialog == null, pause == null, Time.timeScale));

		Find<ChallengeUIController>().OpenPauseMenu();
		Host.Frame();
		Find<ChallengeUIPause>().ButtonResetPause();
		Find<UIInteractableDialog>().ButtonAccept();
		Assert.NotSame(game, Find<ChallengeGameManager>());
		Host.PressKey(KeyCode.Escape);
		Host.Run(0.1f);
		Find<ChallengeUIPause>().ButtonBackPause();
		Find<UIInteractableDialog>().ButtonAccept();
		Assert.Equal(("MainScene", 1f), (SceneManager.GetActiveScene().name, Time.timeScale));
	}

	[Fact]
	public void DummyFadeCriticalPointsAndHint()
	{
		Load(false);
		GameObject hint = new GameObject("Hint");
		hint.AddComponent<ChallengeDestroyOnUnitDeath>();
		Find<ChallengeTutorialController>().StartDummyTutorial();
		Host.Run(0.6f);
		ChallengeTargetDummySpawn spawn = Find<ChallengeTargetDummySpawn>();
		ChallengeEnemyBehaviour dummy = spawn.GetComponent<ChallengeEnemyBehaviour>();
		Assert.InRange(spawn.sprite.color.a, 0f, 0.2f);
		Assert.All(spawn.colliders, c => Assert.False(c.gameObject.activeSelf));
		Host.Run(1f);
		Assert.Equal(Color.white, spawn.sprite.color);
		Assert.All(spawn.colliders, c => Assert.True(c.gameObject.activeSelf));
		Assert.Equal((true, false), (spawn == null, hint == null));
		Shoot(dummy.transform, -0.3f, 1.1f);
		Assert.True(hint == null);

		Assert.Equal(new[] { 0.25f, 0.25f, 0.25f, 0.25f }, Spawn("Challenge/ChallengeEnemySiege3").GetComponentsInChildren<CapsuleCollider>().Select(c => c.GetComponent<ChallengeArrowReciever>().hitDamageMultiplier));
	}

	[Fact]
	public void FovFollowsTheAspectGameEndsOnceNoEngineRestarts()
	{
		Load();
		Assert.Equal(8f, Camera.main.fieldOfView, 3);
		game.StartWave(1);
		game.unitsExpired = 1;
		game.playerLives = -2;
		Assert.Equal((0, true), (game.playerLives, game.waveFinished));
		Assert.Null(GameObject.Find("CanvasChallengeLose(Clone)"));
		Object.Destroy(Find<StationEngine>().gameObject);
		Host.Frame();
		game.LoadMain();
		Host.Frame();
		Assert.Equal(("DailyMissionScene", 3), (SceneManager.GetActiveScene().name, Find<ChallengeGameManager>().playerLives));
		Assert.Contains("miniGameStarted", log.ToString());
	}
}
