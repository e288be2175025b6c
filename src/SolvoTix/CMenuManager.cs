using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolvoTix {
	/// <summary>
	/// Stack of shown menus. Subclasses declare their own Awake and Update, so nothing here waits
	/// for them: the fields are set by their initialisers.
	/// </summary>
	public class CMenuManager : MonoBehaviour {
		private Dictionary<string, GameObject> menus = new Dictionary<string, GameObject>();
		private List<string> shownMenus = new List<string>();
		private Action<bool> showMenuAction;
		private Action<string> googleAnalytics;

		/// <summary>
		/// The menu on top, or string.Empty when none is shown.
		/// </summary>
		protected string actualShowingMenu {
			get {
				return this.shownMenus.Count > 0 ? this.shownMenus[this.shownMenus.Count - 1] : string.Empty;
			}
		}

		#region Menus

		/// <summary>
		/// Registers the menu's object under pName; with pHide it is hidden at once.
		/// </summary>
		public void AddMenu(string pName, GameObject pMenu, bool pHide) {
			this.menus.Add(pName, pMenu);
			if (pHide) {
				pMenu.SetActive(false);
			}
		}

		public void AddMenu(CAddMenuComponent pMenu) {
			this.AddMenu(pMenu.menuName, pMenu.gameObject, false);
		}

		/// <summary>
		/// Shows the menu and puts it on top; with pHidePrevious the menu below is hidden meanwhile.
		/// </summary>
		public void ShowMenu(string pName, bool pHidePrevious = true) {
			if (pHidePrevious && this.shownMenus.Count > 0) {
				this.menus[this.actualShowingMenu].SetActive(false);
			}
			this.menus[pName].SetActive(true);
			this.shownMenus.Add(pName);
			this.OnMenuChanged();
			if (this.googleAnalytics != null) {
				this.googleAnalytics(pName);
			}
		}

		/// <summary>
		/// Hides the menu on top; with pShowPrevious the one below is shown again.
		/// </summary>
		public void CloseActualMenu(bool pShowPrevious) {
			this.menus[this.actualShowingMenu].SetActive(false);
			this.shownMenus.RemoveAt(this.shownMenus.Count - 1);
			if (pShowPrevious && this.shownMenus.Count > 0) {
				this.menus[this.actualShowingMenu].SetActive(true);
			}
			this.OnMenuChanged();
		}

		public string GetActualMenu() {
			return this.actualShowingMenu;
		}

		/// <summary>
		/// Tells the show-menu action whether a menu stands above the first one shown.
		/// </summary>
		private void OnMenuChanged() {
			if (this.showMenuAction != null) {
				this.showMenuAction(this.shownMenus.Count > 1);
			}
		}

		#endregion

		#region Callbacks

		/// <summary>
		/// pAction gets true while a menu stands above the first one shown (e.g. to pause the game).
		/// </summary>
		public void SetShowMenuAction(Action<bool> pAction) {
			this.showMenuAction = pAction;
		}

		/// <summary>
		/// pAction gets the name of each menu shown.
		/// </summary>
		public void SetGoogleAnalytics(Action<string> pAction) {
			this.googleAnalytics = pAction;
		}

		#endregion
	}
}
