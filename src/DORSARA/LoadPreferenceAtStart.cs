/*
 * On Start, applies the saved display preferences from PlayerPrefs (quality, fullscreen, vsync and
 * resolution), using defaults for missing keys, sets a target frame rate of 120 and leaves only
 * the Menu input map enabled for Rewired player 0.
 */
using BitStrap;
using Rewired;
using UnityEngine;

namespace DORSARA {
public class LoadPreferenceAtStart : MonoBehaviour {
    private Player _playerController;

    private void Start() {
        Application.targetFrameRate = 120;
        int qualityLevel = PlayerPrefs.GetInt("QualitySetting", 2);
        QualitySettings.SetQualityLevel(qualityLevel);
        
        int isFullScreen = PlayerPrefs.GetInt("IsFullScreen", 1);
        if (isFullScreen == 1) {
            Screen.fullScreen = true;
        }
        else {
            Screen.fullScreen = false;
        }

        int isVsync = PlayerPrefs.GetInt("IsVsync", 1);
        // The stored integer goes straight into vSyncCount, so the default 1 syncs to every
        // vertical blank and 0 turns vsync off.
        QualitySettings.vSyncCount = isVsync;

        
        // Missing resolution keys fall back to the screen's current resolution.
        int resolutionWidth =  PlayerPrefs.GetInt("ResolutionWidth", Screen.currentResolution.width);
        int resolutionHeight = PlayerPrefs.GetInt("ResolutionHeight", Screen.currentResolution.height);
        Screen.SetResolution(resolutionWidth,resolutionHeight,Screen.fullScreen);
        
        _playerController = ReInput.players.GetPlayer(0);
        // Disabling all maps before enabling "Menu" leaves that category as the only active input
        // for player 0.
        _playerController.controllers.maps.SetAllMapsEnabled(false);
        _playerController.controllers.maps.SetMapsEnabled(true, "Menu");


    }

}
}
