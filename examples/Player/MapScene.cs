using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	// The map's gems and badges, and the victories bar shown on arrival.
	static partial void BuildMap()
	{
		GameObject engine;
		GameObject services = Services(out engine);
		services.AddComponent<CardsController>();
		GameObject map = Make("UIMapController");
		UIMapController controller = map.AddComponent<UIMapController>();
		controller.textGems = Make("Gems", map.transform).AddComponent<Text>();
		controller.heroNotification = Make("HeroNotification", map.transform);
		controller.mercenaryNotification = Make("MercenaryNotification", map.transform);
		VictoriesUI victories = VictoriesBar(6);
		Activate(engine, services, map, victories.gameObject);
		victories.Initialize(false);
		victories.Show();
	}

	public static VictoriesUI VictoriesBar(int slots)
	{
		GameObject bar = Make("Victories");
		VictoriesUI victories = bar.AddComponent<VictoriesUI>();
		victories.spriteSlotOff = new Sprite { name = "slot_off" };
		victories.spriteSlotOn = new Sprite { name = "slot_on" };
		victories.transformWindow = (RectTransform)Make("Window", bar.transform).transform;
		victories.transformSlot = new RectTransform[slots];
		victories.imageSlot = new Image[slots];
		for (int i = 0; i < slots; i++)
		{
			victories.transformSlot[i] = (RectTransform)Make("Slot" + i, victories.transformWindow).transform;
			victories.transformSlot[i].anchoredPosition = new Vector2(-100f + 40f * i, 0f);
			victories.imageSlot[i] = victories.transformSlot[i].gameObject.AddComponent<Image>();
		}
		victories.imageVictory = Make("Victory", victories.transformWindow).AddComponent<Image>();
		victories.transformVictory = victories.imageVictory.rectTransform;
		GameObject button = Make("ButtonShow", bar.transform);
		button.AddComponent<Button>();
		victories.transformButtonShow = (RectTransform)button.transform;
		return victories;
	}
}
