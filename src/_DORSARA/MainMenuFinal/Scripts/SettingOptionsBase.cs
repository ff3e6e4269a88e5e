/*
 * Backs the settings screen. Start fills the controls from current engine values and PlayerPrefs,
 * and each handler applies its change and saves it under its own PlayerPrefs key.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace _DORSARA.MainMenuFinal.Scripts {
	public class SettingOptionsBase : MonoBehaviour
	{
		public Dropdown ResulotionDropdown;
		private Resolution[] _resolutions;

		public Toggle vSyncToggle;
		public Toggle LegacyAim;
		public Dropdown QualityDropdown;
		public Dropdown MouseMode;

		void Start()
		{
			_resolutions = Screen.resolutions;

			ResulotionDropdown.ClearOptions();

			// The dropdown index is used directly as the quality level index, so its options must
			// follow the project's quality level order.
			QualityDropdown.value = QualitySettings.GetQualityLevel();
			QualityDropdown.RefreshShownValue();

			// Mouse mode defaults to 1 and legacy aim to off when nothing has been stored yet.
			MouseMode.value = PlayerPrefs.GetInt("MouseMode", 1);
			MouseMode.RefreshShownValue();

			if (QualitySettings.vSyncCount == 0)
			{
				vSyncToggle.isOn = false;
			}
			else
			{
				vSyncToggle.isOn = true;
			}

			var isLegacyAim = PlayerPrefs.GetInt("LegacyMouseAim", 0);

			if (isLegacyAim == 0)
			{
				LegacyAim.isOn = false;
			}
			else
			{
				LegacyAim.isOn = true;
			}

			List<string> options = new List<string>();
			var currentResolutionIndex = 0;

			// Builds one "widthxheight" label per entry, in the same order as _resolutions, so a
			// dropdown index maps straight back in SetResolution. The last entry matching the
			// current width and height wins, and index 0 is kept if none match; labels can repeat
			// when sizes are listed at several refresh rates.
			for (int i = 0; i < _resolutions.Length; i++)
			{
				string option = _resolutions[i].width + "x" + _resolutions[i].height;
				options.Add(option);

				if (_resolutions[i].width == Screen.currentResolution.width)
				{
					if (_resolutions[i].height == Screen.currentResolution.height)
						currentResolutionIndex = i;
				}
			}

			ResulotionDropdown.AddOptions(options);
			ResulotionDropdown.value = currentResolutionIndex;
			ResulotionDropdown.RefreshShownValue();
		}

		public void SetLegacyMouse( bool isOn)
		{
			PlayerPrefs.SetInt("LegacyMouseAim", isOn ? 1 : 0);
			PlayerPrefs.Save();
		}

		public void SetMouseMode(int index)
		{
			PlayerPrefs.SetInt("MouseMode", index);
			PlayerPrefs.Save();
		}

		public void SetQuality(int qualityIndex)
		{
			QualitySettings.SetQualityLevel(qualityIndex);
			PlayerPrefs.SetInt("QualitySetting", qualityIndex);
			PlayerPrefs.Save();
		}

		public void SetFullscreen(bool isFullscreen)
		{
			// The fullscreen state is applied first, then stored as 1 or 0.
			Screen.fullScreen = isFullscreen;
			if (isFullscreen)
			{
				PlayerPrefs.SetInt("IsFullScreen", 1);
			}
			else
			{
				PlayerPrefs.SetInt("IsFullScreen", 0);
			}
			PlayerPrefs.Save();
		}

		public void ToggleVSync(bool isVsync)
		{
			if (isVsync)
			{
				QualitySettings.vSyncCount = 1;
			}
			else
			{
				QualitySettings.vSyncCount = 0;
			}

			// Stores the vSyncCount itself, which is 1 or 0 here.
			PlayerPrefs.SetInt("IsVsync", QualitySettings.vSyncCount);
			PlayerPrefs.Save();
		}

		public void SetResolution(int resolutionIndex)
		{
			// The index comes from the dropdown and points into the array captured in Start, and
			// the current fullscreen state is kept.
			Resolution resolution = _resolutions[resolutionIndex];
			Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);

			PlayerPrefs.SetInt("ResolutionWidth", resolution.width);
			PlayerPrefs.SetInt("ResolutionHeight", resolution.height);

			PlayerPrefs.Save();
		}

		public void SetCrossHairColor(int color)
		{

			// Unlike the other setters, this one does not call PlayerPrefs.Save, so the value
			// waits for a later save.
			PlayerPrefs.SetInt("CrosshairColor", color);
		}

		void COlorTEst () {
			Color yellow = new Color(1f, 1f, 1f, 1.0f);     // Pure white
			Color green = new Color(0.283f, 1f, 0f, 1.0f);  // Green
			Color blue = new Color(0.0f, 0.462f, 1f, 1.0f); // Bright Blue
			Color purple = new Color(0.903f, 0f, 1f, 1.0f); // Purple
			Color neon = new Color(0.945f, 1f, 0f, 1.0f);   // Neon
			Color red = new Color(1f, 0f, 0f, 1.0f);        // Red
			Color cyan = new Color(0.5f, 0.5f, 0.5f, 1.0f); // Grey
			Color darkblue = new Color(0f, 1f, 0.752f, 1f); // cyan
		}
	}
}
