using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	// The main screen's controllers on one object (the store reaches them through it), the tavern's bartender, the card inventory and the store window.
	static partial void BuildMain()
	{
		MainController.worldScreen = WorldScreen.Main;
		GameObject engine;
		GameObject services = Services(out engine);
		services.AddComponent<CardsController>();
		GameObject main = Make("MainController");
		main.AddComponent<AudioSource>();
		main.AddComponent<MainController>();
		main.AddComponent<SfxUIController>().clips = new[] { new AudioClip { name = "click_default", length = 0.2f }, new AudioClip { name = "click_close", length = 0.2f } };
		UIController ui = main.AddComponent<UIController>();
		ui.textGems = Make("Gems", main.transform).AddComponent<Text>();
		ui.heroButtons = new GameObject[3];
		GameObject[] heroes = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			ui.heroButtons[i] = Make("HeroButton" + i, main.transform);
			heroes[i] = Make("Hero" + i, main.transform);
		}
		main.AddComponent<UpgradesController>().heroes = heroes;
		GameObject tavern = Make("Tavern");
		GameObject bartender = Make("Bartender", tavern.transform);
		bartender.AddComponent<Animator>();
		bartender.AddComponent<TavernBartenderController>();
		Activate(engine, services, main, tavern);
		UnityEngine.Object.Instantiate(Resources.Load("UI/WindowInventory/WindowInventory"));
		OpenStore(1);
	}

	// What the main screen's store button does.
	public static UIStoreMenu OpenStore(int tab)
	{
		Touch_Battle.IsWindowBigOpen = true;
		GameObject window = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/WindowStore/WindowStore"));
		UIStoreMenu store = window.GetComponent<UIStoreMenu>();
		MainController main = StationInjector.the.InjectInstance<MainController>();
		store.Initialize(tab, main, main == null ? null : main.GetComponent<SfxUIController>(), StationInjector.the.InjectInstance<CardsController>());
		return store;
	}
}
