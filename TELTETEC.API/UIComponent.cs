/*
 * Plain data for menu items and installation settings, which hold a start site Guid, a menu item
 * array and a two-factor flag.
 */
using System;

namespace TELTETEC.API {
	public class UIMenuItemDetails {
		public string FullKey; // menu path
		public string Title;
		public string IconSVG;
		public string ParamsJSON; // "icon","sv"  "title" "menu_name";
	}

	public class InstallationSettings {
		public System.Guid DefaultStartSite;
		public TELTETEC.API.UIMenuItemDetails[] UIMenuItems;
        public bool TwoFactorAuthentication;
	}
}
