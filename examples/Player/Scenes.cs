// The objects each scene holds, as far as the game's scripts use them: Unity scenes are not written, the host builds them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	public static void Build(string scene)
	{
		switch (scene)
		{
			case "LogoScene":
				BuildLogo();
				break;
			case "MainScene":
				BuildMain();
				break;
			case "MapScene":
				BuildMap();
				break;
			case "DailyMissionScene":
				BuildDailyMission();
				break;
		}
	}

	static partial void BuildMain();

	static partial void BuildMap();

	static partial void BuildDailyMission();

	public static Component Active(Type type)
	{
		return UnityEngine.Object.FindObjectsOfType(type).LastOrDefault(c => ((Component)c).gameObject.activeInHierarchy) as Component;
	}

	public static GameObject Make(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent, false);
		}
		else
		{
			go.SetActive(false);
		}
		return go;
	}

	static void BuildLogo()
	{
		GameObject logo = Make("Logo");
		LogoSceneBehaviour behaviour = logo.AddComponent<LogoSceneBehaviour>();
		behaviour.logoImage = Make("LogoImage", logo.transform).AddComponent<Image>();
		behaviour.logoImage.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		behaviour.textImage = Make("TextImage", logo.transform).AddComponent<Image>();
		behaviour.colorOff = Color.clear;
		behaviour.colorOn = Color.white;
		behaviour.easingType = LeanTweenType.easeInOutSine;
		behaviour.logoSoundSource = Make("LogoSound").AddComponent<AudioSource>();
		behaviour.logoSoundSource.clip = new AudioClip { name = "logo_sound", length = 1.5f };
		Activate(behaviour.logoSoundSource.gameObject, logo);
	}

	// The engine kept across scenes, and the scene's analytics that the scripts inject.
	static GameObject Services(out GameObject engine)
	{
		engine = Make("StationEngine");
		engine.AddComponent<StationEngine>();
		GameObject services = Make("Services");
		services.AddComponent<StationEngineFirebase>();
		return services;
	}

	static void Activate(params GameObject[] roots)
	{
		foreach (GameObject root in roots)
		{
			root.SetActive(true);
		}
	}
}
