/*
 * Runs a tabbed store window. Initialize turns a start index into a WindowPanel, and UpdatePanel
 * rebuilds the tab buttons, the localized title and subtitle, the crystal count and one content
 * panel loaded from Resources for that tab. The tab panels call back into BuyChest, BuyHero and
 * BuyMercenary. Each of these subtracts gems in PlayerPrefsController, saves, spawns a reward or
 * unlock canvas, refreshes the gem displays through UpdateGemsUI and sends analytics. The
 * component registers itself with StationInjector in Awake and removes itself in OnDestroy, and it
 * fetches the map controller and Firebase script in Start. Closing, by button or Escape, clears
 * the window flags and destroys the window.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIStoreMenu : MonoBehaviour
{
	// ----------------------------------------------
	// Enums
	// ----------------------------------------------
	private enum WindowPanel
	{
		/// <summary>
		/// The order of these values matters: their int values 0 to 3 are the indexes used for
		/// buttonPanel, indexPanelStart and panelIndex, and UpdatePanel compares button indexes
		/// against Heroes (2).
		/// </summary>
		Crystals,
		Chests,
		Heroes,
		Mercenaries
	}
	
	// ----------------------------------------------
	// Public variables
	// ----------------------------------------------
	public static bool IsSubWindowOpen;								// If open store crystals
	public Button buttonClose;										// Button close
	/// <summary>
	/// Entry i is the tab button for the WindowPanel whose value is i; UpdatePanel makes only the
	/// selected one non-interactive and shows or hides the others.
	/// </summary>
	public Button[] buttonPanel;									// Button on top panel
	public Text textTitle;											// Text of the top panel
	public Text textSubtitle;										// Text of the subtitle
	public Text textCrystals;										// Text of player's crystals
	/// <summary>
	/// Container the current tab panel is reparented into after it is instantiated.
	/// </summary>
	public RectTransform transformPanelsBin;						// Panel to store IAP panels
	public Image imageGlowSubtitle;									// Image of the subtitle glow
	public ConfigHeroesData configHeroesData;						// Config of all heroes
	
	// ----------------------------------------------
	// Private variables
	// ----------------------------------------------
	private MainController mainController;
	private SfxUIController sfxUIController;
	/// <summary>
	/// Of these four panel references, only the one for the selected tab is live after UpdatePanel;
	/// the others are destroyed at the start of each rebuild.
	/// </summary>
	private GameObject panelIAP;									// IAP panel gameobject
	private GameObject panelChest;									// Chest panel gameobject
	private GameObject panelHeroes;									// Heroes panel gameobject
	private GameObject panelMercenaries;							// Mercenaries panel gameobject
	private UIStoreIAPs  uiStoreIAPs;								// UIStoreIAPs scripts
	private UIStoreChests uiStoreChests;							// UIStoreChests scripts
	private UIStoreHeroes uiStoreHeroes;							// UIStoreHeroes scripts
	private UIStoreMercenaries uiStoreMercenaries;					// UIStoreMercenaries scripts
	private UIMapController uiMapController;						// UIMapController scripts
	private WindowPanel panelSelected;								// Panel currently selected
	
	private StationEngineFirebase stationEngineFirebase;								// Firebase script
	
	// ----------------------------------------------
	// Properties
	// ----------------------------------------------
	public SfxUIController SfxUIController
	{
		get { return sfxUIController; }
		set { sfxUIController = value; }
	}
	
	// ----------------------------------------------
	// Standard functions
	// ----------------------------------------------
	private void Awake () {
		// Registered in Awake so other scripts can look this window up through StationInjector;
		// OnDestroy removes it again.
		StationInjector.the.SetObject(this);
	}
	
	// ----------------------------------------------
	// Initialize functions
	// ----------------------------------------------
	public void Initialize(int indexPanelStart, MainController mainController, SfxUIController sfxUIController, CardsController cardsController)
	{
		this.mainController = mainController;
		this.sfxUIController = sfxUIController;
		// The static flag outlives any one window, so it is reset here; while it is true, Escape
		// does not close the store.
		IsSubWindowOpen = false;
		
		// The index maps as 0 Crystals, 1 Chests, 2 Heroes, 3 Mercenaries; for example, 3 opens
		// the mercenary tab at once.
		panelSelected = (WindowPanel)indexPanelStart;
		UpdatePanel();
	}
	
	private void Start () {
		// uiMapController may come back null; BuyHero and BuyMercenary check it before use, but
		// UpdateGemsUI in MapScene does not.
		uiMapController = StationInjector.the.InjectInstance<UIMapController>();
		stationEngineFirebase = StationInjector.the.InjectInstance<StationEngineFirebase>();
	}
	
	// ----------------------------------------------
	// On click
	// ----------------------------------------------
	// Script attached: WindowStore, TabInfo, TabCrystals, TabChest, TabHeroes, TabMercenaries
	public void ButtonPanel(int panelIndex)
	{
		// Clicking the tab that is already selected does nothing, with no sound and no rebuild.
		// After a switch, UnloadUnusedAssets releases assets that were held only by the destroyed
		// panel.
		if ((int)panelSelected != panelIndex)
		{
			sfxUIController.PlaySound(SfxUI.ClickDefault);
			panelSelected = (WindowPanel)panelIndex;
			UpdatePanel();
			Resources.UnloadUnusedAssets();
		}
	}
	
	// Script attached: WindowStore
	public void ButtonClose()
	{
		sfxUIController.PlaySound(SfxUI.ClickClose);
		// Clears the open-window flags that Touch_Battle and Touch_Map keep, before the window is
		// destroyed.
		Touch_Battle.IsWindowBigOpen = false;
		Touch_Map.IsWindowOpen = false;
		// The offer appears only when closing in MainScene and no small window is flagged open.
		if(SceneManager.GetActiveScene().name == "MainScene"){
			if(!Touch_Battle.IsWindowSmallOpen){
				mainController.ShowOffer();
			}	
		}
		
		// Destroying the object triggers OnDestroy, which removes this instance from
		// StationInjector.
		Destroy(gameObject);
	}
	
	// Script attached: CardStoreCharacter
	public void BuyChest(int chestIndex)
	{
		// This method does not compare playerGems with cost. For mercenaries, that comparison is
		// made in UIStoreMercenaries before the confirm window opens.
		int cost = ConfigPrefsController.storePriceChest[chestIndex];
		
		PlayerPrefsController.playerGems -= cost;
		PlayerPrefs.Save();
		
		GameObject canvasChest = null;
		
		// Chest index 0, 1 and 2 selects the bronze, silver and gold chest canvas; the
		// GetComponent call below needs one of these to have been created.
		switch (chestIndex)
		{
		case 0:
			canvasChest = Instantiate(Resources.Load("Canvas/Chest/BronzeChest")) as GameObject;
			break;
		case 1:
			canvasChest = Instantiate(Resources.Load("Canvas/Chest/SilverChest")) as GameObject;
			break;
		case 2:
			canvasChest = Instantiate(Resources.Load("Canvas/Chest/GoldChest")) as GameObject;
			break;
		}
		
		// The chest grade sent to analytics is read from the spawned ChestController, not from
		// chestIndex.
		ChestController chestController = canvasChest.GetComponent<ChestController>();
		chestController.Initialize();
		
		UpdateGemsUI();
		
		stationEngineFirebase.SendCustomAnalitic(AnaliticConstants.analiticBuyChest,
			new string[]{AnaliticConstants.analiticParamCurrentWave, AnaliticConstants.analiticParamChestName},
			new string[]{PlayerPrefsController.playerWave.ToString(), chestController.chestGrade.ToString()}
		);
		
		// Reports the hard-currency spend under the chest-purchase event with the same cost that
		// was subtracted.
		AnaliticConstants.SendSpendHardAnalitic(AnaliticConstants.analiticBuyChest, cost);
	}

	//Script attached: CardStoreCharacter
	public void BuyHero(int heroIndex){
		int cost = ConfigPrefsController.storePriceHero[heroIndex];		
		PlayerPrefsController.playerGems -= cost;
		PlayerPrefs.Save();
		
		// A level of 1 marks the hero as owned. UpdatePanel reads heroeLvl[2] > 0 to decide
		// whether the Heroes tab button shows.
		PlayerPrefsController.heroeLvl[heroIndex] = 1;
		PlayerPrefsController.SaveJustCharacters();

		GameObject canvasUnlockHero = Instantiate(Resources.Load("Canvas/Character/CanvasUnlockHero")) as GameObject;
		AnimationUnlockCharacter animationUnlockCharacter = canvasUnlockHero.GetComponent<AnimationUnlockCharacter>();
		animationUnlockCharacter.Initialize(heroIndex);
	
		// Rebuilds the current tab, so the new hero card is recreated from the updated saved
		// state.
		UpdatePanel();
		UpdateGemsUI();
		
		if(SceneManager.GetActiveScene().name == "MainScene"){
			// In MainScene, the upgrade heroes and upgrade UI on the main controller are refreshed
			// only on the Main or Defend world screen.
			if(MainController.worldScreen == WorldScreen.Main || MainController.worldScreen == WorldScreen.Defend){
				UpgradesController upgradesController = mainController.GetComponent<UpgradesController>();
				upgradesController.SetHeroes();
				UIController uiController = mainController.GetComponent<UIController>();
				uiController.UpdateUIUpgrade();
			}
		}
		
		if (uiMapController != null){
			uiMapController.UpdateNotifications();
		}
				
		stationEngineFirebase.SendCustomAnalitic(AnaliticConstants.analiticPurchaseHero,
			new string[]{AnaliticConstants.analiticParamCurrentWave, AnaliticConstants.analiticParamHeroName},
			new string[]{PlayerPrefsController.playerWave.ToString(), configHeroesData.heroes[heroIndex].heroType.ToString()}
		);
		
		AnaliticConstants.SendSpendHardAnalitic(AnaliticConstants.analiticPurchaseHero, cost);
	}
	
	//Script attached: CardStoreCharacter
	public void BuyMercenary(int mercenaryIndex){
		int cost = ConfigPrefsController.storePriceMercenary[mercenaryIndex];		
		PlayerPrefsController.playerGems -= cost;
		PlayerPrefs.Save();
		
		// Setting this flag marks the mercenary as hired; UIStoreMercenaries.UpdatePanel reads it
		// to show the card in its hired state.
		PlayerPrefsController.UnitsTechMercenary[mercenaryIndex] = true;
		PlayerPrefsController.SaveJustCharacters();

		GameObject canvasUnlockMercenary = Instantiate(Resources.Load("Canvas/Character/CanvasUnlockMercenary")) as GameObject;
		AnimationUnlockCharacter animationUnlockCharacter = canvasUnlockMercenary.GetComponent<AnimationUnlockCharacter>();
		// The unlock animation receives the same index that was used for the price and the hire
		// flag.
		animationUnlockCharacter.Initialize(mercenaryIndex);
	
		UpdatePanel();
		
		UpdateGemsUI();
		
		if (uiMapController != null){
			uiMapController.UpdateNotifications();
		}
		
		stationEngineFirebase.SendCustomAnalitic(AnaliticConstants.analiticHireMercenary,
			new string[]{AnaliticConstants.analiticParamCurrentWave, AnaliticConstants.analiticParamMercenaryName},
			new string[]{PlayerPrefsController.playerWave.ToString(), AnaliticConstants.analiticMercenaryNames[mercenaryIndex]}
		);
		
		AnaliticConstants.SendSpendHardAnalitic(AnaliticConstants.analiticHireMercenary, cost);
	}
	
	// ----------------------------------------------
	// Update functions
	// ----------------------------------------------
	private void Update()
	{
		// Escape acts like the close button, except while a sub-window is open or the hero unlock
		// tutorial is running.
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			if (!IsSubWindowOpen && !UIStoreHeroes.IsUnlockingTutorial) {
				ButtonClose();
			}
		}
	}
	
	// ----------------------------------------------
	// Panel handling
	// ----------------------------------------------
	private void UpdatePanel()
	{
		// Buttons
		for (int i = 0; i < buttonPanel.Length; i++)
		{
			// The selected tab's button is disabled so it cannot be clicked again; all other tab
			// buttons are re-enabled.
			if ((int) panelSelected == i)
			{
				buttonPanel[i].interactable = false;
			}
			else
			{
				buttonPanel[i].interactable = true;
			}
		}
		
		// Title & Subtitle
		switch (panelSelected)
		{
		case WindowPanel.Crystals:
			SetGlow(true);
			textTitle.text = ScriptLocalization.Get("STORE/title_iap");
			textSubtitle.text = ScriptLocalization.Get("STORE/subtitle_iap");
			break;
		case WindowPanel.Chests:
			SetGlow(false);
			textTitle.text = ScriptLocalization.Get("STORE/title_chest");
			textSubtitle.text = ScriptLocalization.Get("STORE/subtitle_chest");
			break;
		case WindowPanel.Heroes:
			SetGlow(false);
			textTitle.text = ScriptLocalization.Get("STORE/title_hero");
			textSubtitle.text = ScriptLocalization.Get("STORE/subtitle_hero");
			break;
		case WindowPanel.Mercenaries:
			SetGlow(false);
			textTitle.text = ScriptLocalization.Get("STORE/title_mercenary");
			textSubtitle.text = ScriptLocalization.Get("STORE/subtitle_mercenary");
			break;
		}
		
		// Crystals
		textCrystals.text = PlayerPrefsController.playerGems.ToString("###,###,##0");
		
		// Panels
		if (panelIAP != null)
		{
			Destroy(panelIAP);
		}
		if (panelChest != null)
		{
			Destroy(panelChest);
		}
		if (panelHeroes != null)
		{
			Destroy(panelHeroes);
		}
		if (panelMercenaries != null)
		{
			Destroy(panelMercenaries);
		}
		
		// Set by whichever case matches panelSelected and then used for reparenting below.
		RectTransform goPanel = null;
		switch (panelSelected)
		{
		case WindowPanel.Crystals:
			panelIAP = Instantiate(Resources.Load("UI/WindowStore/PanelIAPs")) as GameObject;
			goPanel = panelIAP.GetComponent<RectTransform>();
			uiStoreIAPs = panelIAP.GetComponent<UIStoreIAPs>();
			uiStoreIAPs.Initialize(sfxUIController);
			break;
		case WindowPanel.Chests:
			panelChest = Instantiate(Resources.Load("UI/WindowStore/PanelChests")) as GameObject;
			goPanel = panelChest.GetComponent<RectTransform>();
			uiStoreChests = panelChest.GetComponent<UIStoreChests>();
			uiStoreChests.Initialize(this, sfxUIController);
			break;
		case WindowPanel.Heroes:
			panelHeroes = Instantiate(Resources.Load("UI/WindowStore/PanelHeroes")) as GameObject;
			goPanel = panelHeroes.GetComponent<RectTransform>();
			uiStoreHeroes = panelHeroes.GetComponent<UIStoreHeroes>();
			uiStoreHeroes.Initialize(this, sfxUIController);
			break;
		case WindowPanel.Mercenaries:
			panelMercenaries = Instantiate(Resources.Load("UI/WindowStore/PanelMercenaries")) as GameObject;
			goPanel = panelMercenaries.GetComponent<RectTransform>();
			uiStoreMercenaries = panelMercenaries.GetComponent<UIStoreMercenaries>();
			uiStoreMercenaries.Initialize(this, sfxUIController);
			break;
		}
		
		// SetParent keeps world position by default, so scale and anchoredPosition are reset here
		// to put the panel at the container's origin at its native size.
		goPanel.SetParent(transformPanelsBin);
		goPanel.localScale = new Vector3(1f, 1f, 1f);
		goPanel.anchoredPosition = Vector2.zero;
		
		// During the hero unlock tutorial, only the Heroes tab button stays visible and the close
		// button is hidden.
		if (UIStoreHeroes.IsUnlockingTutorial)
		{
			for (int i = 0; i < buttonPanel.Length; i++)
			{
				if (i != (int)WindowPanel.Heroes)
				{
					buttonPanel[i].gameObject.SetActive(false);
				}
			}
			
			buttonClose.gameObject.SetActive(false);
		}
		else
		{
			for (int i = 0; i < buttonPanel.Length; i++)
			{
				if (i == (int)WindowPanel.Heroes) {
					// The Heroes tab button is shown only when heroeLvl[2] is above 0; every other
					// tab button is always shown here.
					if (PlayerPrefsController.heroeLvl[2] > 0) {
						buttonPanel[i].gameObject.SetActive(true);
					} else {
						buttonPanel[i].gameObject.SetActive(false);
					}
				} else {
					buttonPanel[i].gameObject.SetActive(true);
				}
			}
			
			buttonClose.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Refreshes this window's crystal text and the scene's own gem display. MainScene uses the
	/// injected UIController and MapScene uses uiMapController; any other scene updates only this
	/// window.
	/// </summary>
	public void UpdateGemsUI()
	{
		textCrystals.text = PlayerPrefsController.playerGems.ToString("###,###,##0");
		
		if (SceneManager.GetActiveScene().name == "MainScene")
		{
			UIController uiController = StationInjector.the.InjectInstance<UIController>();
			uiController.UpdateUIGems();
		}
		else if (SceneManager.GetActiveScene().name == "MapScene")
		{
			uiMapController.UpdateUIGems();
		}
	}
	
	// ----------------------------------------------
	// User interface
	// ----------------------------------------------
	public void SetGlow(bool isSet)
	{
		// The glow alpha ping-pongs between 1 and 0.5 every 0.5 seconds. Ignoring time scale keeps
		// it moving even when Time.timeScale is 0.
		if (isSet) {
			imageGlowSubtitle.enabled = true;
			
			Color colorA = new Color(1f, 1f, 1f, 0.5f);
			Color colorB = new Color(1f, 1f, 1f, 1f);
			LeanTween.value(imageGlowSubtitle.gameObject, colorB, colorA, 0.5f).setOnUpdate((Color val) =>{imageGlowSubtitle.color = val;})
																							.setLoopPingPong()
																							.setIgnoreTimeScale(true)
																							.setEase(LeanTweenType.easeOutSine);
		} else {
			// Cancels the looping tween on the glow object so it stops updating the colour once
			// the image is hidden.
			LeanTween.cancel(imageGlowSubtitle.gameObject);
			imageGlowSubtitle.enabled = false;
		}
	}
	
	private void OnDestroy () {
		StationInjector.the.RemoveObject<UIStoreMenu>();
	}
}
