// Stand-in for Unity's SceneManager: scenes are not written; loading one destroys what is not kept and raises sceneLoaded for the host to build it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		static string activeScene = "";
		static readonly List<AsyncOperation> pending = new List<AsyncOperation>();

		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene()
		{
			return new Scene { name = activeScene };
		}

		public static void LoadScene(string sceneName)
		{
			foreach (GameObject go in Host.Objects.ToList())
			{
				if (go.transform.parent == null && !go.keepOnLoad)
				{
					Host.DestroyNow(go);
				}
			}
			activeScene = sceneName;
			sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			AsyncOperation operation = new AsyncOperation { sceneName = sceneName };
			pending.Add(operation);
			return operation;
		}

		internal static void ActivatePending()
		{
			foreach (AsyncOperation operation in pending.Where(o => o.allowSceneActivation).ToList())
			{
				pending.Remove(operation);
				operation.progressValue = 1f;
				LoadScene(operation.sceneName);
			}
		}

		internal static void Reset()
		{
			activeScene = "";
			pending.Clear();
		}
	}
}
