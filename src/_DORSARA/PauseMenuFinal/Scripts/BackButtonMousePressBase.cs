/*
 * Handles a back press at two levels. When an options panel has been registered through
 * SetOptionBack, the press closes that panel and clears the reference. Otherwise it disables one
 * menu, storing this button as the object to select later, and activates the other menu.
 */
using _DORSARA.MainMenuFinal.Scripts;
using DORSARA;
using UnityEngine;
using UnityEngine.EventSystems;
namespace _DORSARA.PauseMenuFinal.Scripts {
	public class BackButtonMousePressBase : MonoBehaviour {

		public OptionSettingBase _OptionSettingBase;
		public SelectMainMenuBase _SelectMainMenu;
		public SelectMainMenuBase _SelectMainMenuBack;

		public void SetOptionBack(OptionSettingBase optionSetting)
		{
			_OptionSettingBase = optionSetting;
		}
		public void OnClickBack()
		{
			if (_OptionSettingBase == null)
			{
				_SelectMainMenu.Deactivate(this.gameObject);
				_SelectMainMenuBack.Activate();
			}
			else
			{
				_OptionSettingBase.Deactivate();
				// Clearing the reference makes the next press step back a menu level instead of
				// closing the panel again.
				_OptionSettingBase = null;
			}
	
		}

	}
}
