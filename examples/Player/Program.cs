// The host's part of the game: loads the scene named on the command line, runs frames and reads one command a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			Console.WriteLine("(" + scene.name + " loaded at " + Time.realtimeSinceStartup.ToString("0.00") + " s)");
			Scenes.Build(scene.name);
		};
		SceneManager.LoadScene(args.Length > 0 ? args[0] : "LogoScene");
		Host.Frame();
		Status();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			Console.WriteLine("> " + line);
			switch (words[0])
			{
				case "wait":
					Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
					break;
				case "touch":
					Host.Touch(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
					Host.Frame();
					break;
				case "release":
					Host.Release();
					Host.Frame();
					break;
				case "key":
					Host.PressKey(Enum.Parse<KeyCode>(words[1]));
					Host.Frame();
					break;
				case "press":
					Press(words[1], words.Skip(2).ToArray());
					Host.Frame();
					break;
				case "quit":
					PlayerPrefs.Save();
					return;
				default:
					Console.WriteLine("commands: wait <seconds>, touch <x> <y>, release, key Escape, press <Component>.<Method> [args], quit");
					break;
			}
			Status();
		}
		PlayerPrefs.Save();
	}

	// What a UI button does: calls the public method on the active component of that type.
	// A click comes within a frame, after the Start of what the frame before opened: a frame of no length runs first.
	public static void Press(string target, string[] arguments)
	{
		Host.Frame(0f);
		int dot = target.LastIndexOf('.');
		Type type = dot > 0 ? typeof(CardsController).Assembly.GetType(target.Substring(0, dot)) : null;
		Component component = type == null ? null : Scenes.Active(type);
		MethodInfo method = type?.GetMethods().FirstOrDefault(m => m.Name == target.Substring(dot + 1) && m.GetParameters().Length == arguments.Length);
		if (component == null || method == null)
		{
			Console.WriteLine("nothing to press: " + target);
			return;
		}
		object[] values = method.GetParameters().Select((p, i) => Argument(p.ParameterType, arguments[i])).ToArray();
		method.Invoke(component, values);
	}

	// A toggle argument names the toggle's object: a click flips its isOn and hands it to the method, as Unity does.
	static object Argument(Type type, string text)
	{
		if (type == typeof(Toggle))
		{
			Toggle toggle = GameObject.Find(text).GetComponent<Toggle>();
			toggle.isOn = !toggle.isOn;
			return toggle;
		}
		return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static void Status()
	{
		string status = "[" + SceneManager.GetActiveScene().name + "] gems " + PlayerPrefsController.playerGems;
		ChallengeGameManager manager = StationInjector.the.InjectInstance<ChallengeGameManager>();
		if (manager != null)
		{
			status += " | lives " + manager.playerLives + " | units " + manager.unitsExpired + "/" + manager.waveTotalUnits;
		}
		UIInventoryMenu inventory = (UIInventoryMenu)Scenes.Active(typeof(UIInventoryMenu));
		if (inventory != null)
		{
			status += " | cards" + string.Concat(inventory.transformContent.GetComponentsInChildren<CardUI>().Select(c => " " + c.CardGrade + c.CardEffect + " x" + c.textCounter.text));
		}
		Console.WriteLine(status);
	}
}
