using System;
using System.Collections.Generic;
using System.Linq;
using _DORSARA.LevelSelectMenuFinal.Scripts;
using _DORSARA.MainMenuFinal.Scripts;
using DORSARA;
using Rewired.UI.ControlMapper;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // The options panel of the main menu and the pause menu; what its scripts serve besides its toggles and dropdowns:
    // the stored settings applied at the menu's start, the music, sound, gamma and aim sliders, control remapping and
    // the debug section's buttons.
    public static class Options
    {
        // The panel the main menu and the pause menu hold: god mode and the debug buttons, the sliders, controls and
        // the settings (PlayerPrefs). Its back button closes it; the caller adds what it returns to.
        public static OptionSettingBase Panel(Transform parent, out Button back)
        {
            var optGo = B.Ui("OptionsPanel", parent);
            var godMode = B.Add<Toggle>(B.Ui("GodModeToggle", optGo.transform));
            var opt = B.Add<OptionSettingBase>(optGo, "_baseTransform", optGo.transform, "_canvasGroup", B.Add<CanvasGroup>(optGo, "alpha", 0f, "interactable", false), "_toggle", godMode);
            godMode.onValueChanged.AddListener(opt.ToggleGodMode);
            back = Scenes.Btn("OptionsBackButton", optGo.transform, "BACK", opt.Deactivate);
            B.Set(opt, "_firstSelected", back.gameObject);
            Scenes.Btn("UnlockAllLevelsButton", optGo.transform, "UNLOCK ALL LEVELS", opt.OnlockAllLevels);
            Build(opt);

            var setGo = B.Ui("SettingsPanel", optGo.transform);
            var settings = B.Add<SettingOptionsBase>(setGo);
            settings.ResulotionDropdown = B.Add<Dropdown>(B.Ui("ResolutionDropdown", setGo.transform));
            settings.QualityDropdown = B.Add<Dropdown>(B.Ui("QualityDropdown", setGo.transform));
            settings.QualityDropdown.AddOptions(new List<string> { "Low", "Medium", "High" });
            settings.MouseMode = B.Add<Dropdown>(B.Ui("MouseModeDropdown", setGo.transform));
            settings.MouseMode.AddOptions(new List<string> { "Camera", "Player", "Hardware" });
            settings.vSyncToggle = B.Add<Toggle>(B.Ui("VSyncToggle", setGo.transform));
            settings.LegacyAim = B.Add<Toggle>(B.Ui("LegacyAimToggle", setGo.transform));
            settings.ResulotionDropdown.onValueChanged.AddListener(settings.SetResolution);
            settings.QualityDropdown.onValueChanged.AddListener(settings.SetQuality);
            settings.MouseMode.onValueChanged.AddListener(settings.SetMouseMode);
            settings.vSyncToggle.onValueChanged.AddListener(settings.ToggleVSync);
            settings.LegacyAim.onValueChanged.AddListener(settings.SetLegacyMouse);
            return opt;
        }

        public static void Build(OptionSettingBase opt)
        {
            var panel = opt.transform;
            B.Add<LoadPreferenceAtStart>(B.Go("LoadPreferences", panel));

            // each slider loads its setting at Start and writes it back on change (the music and sound to the mixer)
            Slider(panel, "MusicSlider", -80f, 0f, "PLAYERSETTING_MUSICVOLUME", s => s.ChangeValueMusicVolume());
            Slider(panel, "SoundSlider", 0f, 1f, "PLAYERSETTING_SOUNDVOLUME", s => s.ChangeValueSoundVolume());
            Slider(panel, "GammaSlider", 0f, 1f, "PLAYERSETTING_BRIGHTNESS", s => s.ChangeValueGammaBrightness());
            Slider(panel, "AimSlider", 1f, 10f, "PLAYERSETTING_AIMSENSITIVITY", s => s.ChangeValueAimSensitivity());

            // the rebinding screen sits beside the panel, which it hides while open; its close hands back the panel
            var mapper = B.Add<ControlMapper>(B.Ui("ControlMapper", panel.parent));
            var binding = B.Add<ControlBindingBase>(opt.gameObject, "ControlMapper", mapper, "CanvasGroup", opt.GetComponent<CanvasGroup>());
            Scenes.Btn("ControlsButton", panel, "CONTROLS", binding.OpenControlBinding);
            mapper.onScreenClosed.AddListener(binding.CloseControlBinding);
            Scenes.Btn("ControlMapperCloseButton", mapper.transform, "DONE", () => mapper.Close(true));

            Scenes.Btn("UnlockAllWeaponsButton", panel, "UNLOCK ALL WEAPONS", opt.OnlockAllWeapons);
            Scenes.Btn("UnlockAllUpgradesButton", panel, "UNLOCK ALL UPGRADES", opt.OnlockAllUpgrades);
        }

        static void Slider(Transform parent, string name, float min, float max, string setting, Action<ChangeSliderGameSetting> changed)
        {
            var go = B.Ui(name, parent);
            var slider = B.Add<Slider>(go, "minValue", min, "maxValue", max);
            B.Add<SliderUICounter>(go, "Slider", slider, "SliderValueText", Scenes.Txt("Value", go.transform, ""), "ValueType", LevelObjectiveBase.Type.Null);
            var s = B.Add<ChangeSliderGameSetting>(go, setting, true);
            slider.onValueChanged.AddListener(_ => changed(s));
        }

        // For `state` while the options panel is open: the settings as the game holds them, and the mixer's values.
        public static string State()
        {
            var opt = UnityEngine.Object.FindObjectOfType<OptionSettingBase>();
            var g = GlobalGameStatistics.Instance;
            var mapper = UnityEngine.Object.FindObjectOfType<ControlMapper>();
            if (opt == null || g == null || !opt.GetComponent<CanvasGroup>().interactable && !mapper.isOpen) return "";
            var d = g._playerData;
            g.audioMixerMusic.GetFloat("MusicVolume", out var music);
            g.audioMixerMusic.GetFloat("SoundVolume", out var sound);
            return ", options [music " + d.SETTINGMusicVolume + " (mixer " + music + "), sound " + d.SETTINGSoundVolume + " (mixer " + sound + ")"
                   + ", gamma " + d.SETTINGGammaBrightness + ", aim " + d.SETTINGAimSensitivity + ", mouse mode " + PlayerPrefs.GetInt("MouseMode", 1)
                   + ", legacy aim " + PlayerPrefs.GetInt("LegacyMouseAim", 0) + ", vsync " + QualitySettings.vSyncCount + ", quality " + QualitySettings.GetQualityLevel()
                   + ", god mode " + d.DEBUG_Godmode + ", unlocked " + d.WeaponObjectIsLocked.Count(l => !l) + "/" + d.WeaponObjectIsLocked.Length
                   + (mapper.isOpen ? ", controls open" : "") + "]";
        }
    }
}
