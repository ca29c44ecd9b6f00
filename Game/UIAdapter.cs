/*
 * Shifts UI elements sideways when the device model matches a fixed list, so the layouts of two
 * kinds of scene fit those screens. Awake stores the first instance as a static reference, checks
 * the model, and then calls AdaptMain or AdaptMap depending on the type set in the inspector.
 * These methods overwrite each element's anchored x and keep its y. AdaptMain also reads
 * MainController.worldScreen, so that value must be set before this Awake runs.
 */
using UnityEngine;

public class UIAdapter : MonoBehaviour {
		/// <summary>
		/// Set only by the first Awake that finds it null; later instances still adapt their own
		/// elements but never replace this reference.
		/// </summary>
		public static UIAdapter instance;
		public enum Type { Main, Map };
		/// <summary>
		/// Chooses which group of RectTransform fields below is used; every field the chosen path
		/// touches must be assigned, or a NullReferenceException is thrown.
		/// </summary>
		public Type type;
		[Header ("Main Scene Objects")]
		public RectTransform battleOptions;
		[Header ("Main Scene Objects")]
		public RectTransform gameOptions;
		public RectTransform moneyInvasion;
		public RectTransform moneyWaves;
		public RectTransform expObject;
		public RectTransform hpObject;
		public RectTransform panelTurn;
		public RectTransform panelUpgradeUnits;
		public RectTransform panelUpgradeBase;
		public RectTransform panelPowerButtons;
		public RectTransform panelUnitSpawn;
		public RectTransform panelInvasionTurn;
		public RectTransform panelCards;
		[Header ("Map Scene Objects")]
		public RectTransform panelMoney;
		public RectTransform defendButton;
		public RectTransform invadeButton;
		public RectTransform empireBar;
		public RectTransform heroNotification;
		public RectTransform mercNotification;
		public RectTransform backButton;
		void Awake () {
				if (instance == null) {
						instance = this;
				}
				if (IsIPhoneX ()) {
						switch (type) {
						case Type.Main:
								AdaptMain ();
								break;
						case Type.Map:
								AdaptMap ();
								break;
						}
				}
		}

		/// <summary>
		/// Exact string comparison against six model identifiers; any other model returns false,
		/// and nothing is moved.
		/// </summary>
		public bool IsIPhoneX () {
				return SystemInfo.deviceModel == "iPhone10,3"
						|| SystemInfo.deviceModel == "iPhone10,6"
						|| SystemInfo.deviceModel == "iPhone11,8"
 						|| SystemInfo.deviceModel == "iPhone11,2"
 						|| SystemInfo.deviceModel == "iPhone11,6"
 						|| SystemInfo.deviceModel == "iPhone11,4";
		}

		/// <summary>
		/// Writes both coordinates as given, unlike the adapt methods, which keep y; for example,
		/// (20, -10) replaces the whole anchored position.
		/// </summary>
		public void AdaptWindow (RectTransform window, float x, float y) {
				if (IsIPhoneX ()) {
						window.anchoredPosition = new Vector2 (x, y);
				}
		}

		/// <summary>
		/// Public and, unlike AdaptWindow, not guarded by the device check, so a direct call shifts
		/// panels on any device.
		/// </summary>
		public void AdaptMain () {
				panelTurn.anchoredPosition = new Vector2 (-17f, panelTurn.anchoredPosition.y);
				panelUpgradeUnits.anchoredPosition = new Vector2 (35f, panelUpgradeUnits.anchoredPosition.y);
				panelUpgradeBase.anchoredPosition = new Vector2 (-47f, panelUpgradeBase.anchoredPosition.y);
				panelUnitSpawn.anchoredPosition = new Vector2 (40f, panelUnitSpawn.anchoredPosition.y);
				panelPowerButtons.anchoredPosition = new Vector2 (-25f, panelPowerButtons.anchoredPosition.y);

				// Any worldScreen other than Main, Attack or Defend moves only the five panels
				// above.
				if (MainController.worldScreen == WorldScreen.Main) {
						hpObject.anchoredPosition = new Vector2 (56f, hpObject.anchoredPosition.y);
						expObject.anchoredPosition = new Vector2 (56f, expObject.anchoredPosition.y);
						moneyWaves.anchoredPosition = new Vector2 (-30f, moneyWaves.anchoredPosition.y);
						battleOptions.anchoredPosition = new Vector2 (-30f, battleOptions.anchoredPosition.y);
				} else if (MainController.worldScreen == WorldScreen.Attack || MainController.worldScreen == WorldScreen.Defend) {
						hpObject.anchoredPosition = new Vector2 (-35f, hpObject.anchoredPosition.y);
						battleOptions.anchoredPosition = new Vector2 (115f, battleOptions.anchoredPosition.y);
						gameOptions.anchoredPosition = new Vector2 (-135f, gameOptions.anchoredPosition.y);
						moneyInvasion.anchoredPosition = new Vector2 (30f, moneyInvasion.anchoredPosition.y);
						panelInvasionTurn.anchoredPosition = new Vector2 (-50f, panelInvasionTurn.anchoredPosition.y);
						// offsetMin sets the left and bottom edge offsets, so this also forces the
						// bottom offset to zero.
						panelCards.offsetMin = new Vector2 (12.5f, 0f);
				}
		}

		private void AdaptMap () {
				panelMoney.anchoredPosition = new Vector2 (30f, panelMoney.anchoredPosition.y);
				defendButton.anchoredPosition = new Vector2 (35f, defendButton.anchoredPosition.y);
				invadeButton.anchoredPosition = new Vector2 (35f, invadeButton.anchoredPosition.y);
				backButton.anchoredPosition = new Vector2 (-35f, backButton.anchoredPosition.y);
				heroNotification.anchoredPosition = new Vector2 (-40f, heroNotification.anchoredPosition.y);
				mercNotification.anchoredPosition = new Vector2 (-40f, mercNotification.anchoredPosition.y);
				empireBar.anchoredPosition = new Vector2 (-40f, empireBar.anchoredPosition.y);
		}
}
