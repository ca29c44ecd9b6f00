using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene, fresh PlayerPrefs in a temporary file and the game's saved state reloaded.
public abstract class GameTest
{
	protected readonly StringWriter log = new StringWriter();

	static GameTest()
	{
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => Scenes.Build(scene.name);
	}

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "game-tests-playerprefs-" + Environment.ProcessId + ".json"));
		Host.Reset();
		PlayerPrefs.DeleteAll();
		PlayerPrefsController.Load();
		Console.SetOut(log);
	}

	protected static T Add<T>(string name = null) where T : Component, new()
	{
		return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
	}

	protected static GameObject Spawn(string path)
	{
		return (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path));
	}
}
