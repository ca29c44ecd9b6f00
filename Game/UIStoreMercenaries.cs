/*
 * Shows the mercenary tab of the store. UpdatePanel puts each card into one of three states:
 * hired, available with its price, or locked with the required empire completion.
 * ButtonBuyMercenary opens a confirm window for an available card the player can afford. The
 * owning UIStoreMenu stored by Initialize is passed to that window; the actual purchase is
 * UIStoreMenu.BuyMercenary, which rebuilds this panel.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class UIStoreMercenaries : MonoBehaviour {
    // ----------------------------------------------
    // Public variables
    // ----------------------------------------------
    public Sprite spriteMercenaryLocked;
    /// <summary>
    /// These arrays are indexed by mercenary index and must be at least as long as
    /// UnitsTechMercenary, because UpdatePanel loops over that length.
    /// </summary>
    public Image[] imageMercenaryCard;
    public Text[] textPriceMercenary;
    public Text[] textRequirementMercenary;
    public GameObject[] mercenaryTitle;
    public GameObject[] mercenaryUnlockedShow;
    public GameObject[] mercenaryUnlockedHide;

    // ----------------------------------------------
    // Private variables
    // ----------------------------------------------
    private UIStoreMenu uiStoreMenu;
    private SfxUIController sfxUIController;

    // ----------------------------------------------
    // Initialize functions
    // ----------------------------------------------
    public void Initialize (UIStoreMenu uiStoreMenu, SfxUIController sfxUIController) {
        this.uiStoreMenu = uiStoreMenu;
        this.sfxUIController = sfxUIController;

        UpdatePanel ();
    }

    // ----------------------------------------------
    // On click
    // ----------------------------------------------
    // Script attached: CardStoreMercenary
    public void ButtonBuyMercenary (int mercenaryIndex) {
        // Clicks on hired cards, or on cards whose completion requirement is unmet, do nothing and
        // play no sound.
        if (PlayerPrefsController.UnitsTechMercenary [mercenaryIndex] == false)
        {
			if (PlayerPrefsController.GetEmpireCompleted () >= ConfigPrefsController.storeRequirementMercenary [mercenaryIndex])
			{
				sfxUIController.PlaySound (SfxUI.ClickDefault);

				if (PlayerPrefsController.playerGems >= ConfigPrefsController.storePriceMercenary [mercenaryIndex])
				{
					GameObject windowStoreBuyMercenary = Instantiate (Resources.Load ("UI/WindowStore/CanvasStoreBuyMercenary")) as GameObject;
					UIWindowStoreMercenary uiWindowStoreMercenary = windowStoreBuyMercenary.GetComponent<UIWindowStoreMercenary> ();
					uiWindowStoreMercenary.Initialize (uiStoreMenu, uiStoreMenu.SfxUIController, mercenaryIndex);
				} else {
					// With too few gems, the store switches to tab 0, the crystals tab, instead of
					// opening the confirm window.
					uiStoreMenu.ButtonPanel (0);
				}
			}
        }
    }

    // ----------------------------------------------
    // Panel handling
    // ----------------------------------------------
    public void UpdatePanel () {
		for (int i = 0; i < PlayerPrefsController.UnitsTechMercenary.Length; i++) {
			if (PlayerPrefsController.UnitsTechMercenary[i]) {
				mercenaryTitle[i].SetActive(false);
				mercenaryUnlockedShow[i].SetActive(true);
				mercenaryUnlockedHide[i].SetActive(false);
				textRequirementMercenary[i].gameObject.SetActive(false);
			} else {
				// The card counts as available once GetEmpireCompleted reaches the configured
				// requirement; for example, a requirement of 40 is met at 40 or more.
				if (PlayerPrefsController.GetEmpireCompleted() >= ConfigPrefsController.storeRequirementMercenary[i]) {
					mercenaryTitle[i].SetActive(true);
					textPriceMercenary[i].text = ConfigPrefsController.storePriceMercenary[i].ToString("###,###,##0");
					textRequirementMercenary[i].gameObject.SetActive(false);
					mercenaryUnlockedShow[i].SetActive(false);
                    mercenaryUnlockedHide[i].SetActive(true);
				} else {
					imageMercenaryCard[i].sprite = spriteMercenaryLocked;
					mercenaryTitle[i].SetActive(false);
					textRequirementMercenary[i].gameObject.SetActive(true);
                    // The requirement is shown with a percent sign; a requirement of 40 renders as
                    // the localized label followed by 40%.
                    textRequirementMercenary[i].text = ScriptLocalization.Get("STORE/character_requirement") + " " +ConfigPrefsController.storeRequirementMercenary[i].ToString("###.#") + "%";
					mercenaryUnlockedShow[i].SetActive(false);
                    mercenaryUnlockedHide[i].SetActive(false);
				}
			}
        }
    }
}
