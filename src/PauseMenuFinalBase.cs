/*
 * Runs the in-game pause menu. Enabling it switches the global statistics to the menu layout, and
 * disabling switches back to the game layout. Start snaps the buttons into place, tweens the logo
 * in, selects the first button and sets which input hints fade in or out. Resume raises the
 * options event and restores the game layout. Exit resets time and loads the main menu, flagged to
 * return to level select with weapon selection. Restart raises a restart event and reloads the
 * current scene.
 */
using System.Collections.Generic;
using _DORSARA.LevelSelectMenuFinal.Scripts;
using DG.Tweening;
using DORSARA;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class PauseMenuFinalBase : MonoBehaviour
{
    #region Public Variables
    public float ButtonDistance;
    public float LogoPosition;
    public ButtonInteractBase _swipeRight;
    public ButtonInteractBase _swipeLeft;
    public ButtonInteractBase _press;
    public ButtonInteractBase _back;
    
    [SerializeField] private RectTransform _rectMainLogo;
    [SerializeField] private List<RectTransform> _rectButtons = new List<RectTransform>();
    #endregion

    #region Unity Methods

    private void Start()
    {
        MoveInMenuFast();
        // Clearing the selection first makes the next set take effect even if that button was
        // already selected.
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(_rectButtons[0].gameObject);
        
        _swipeRight.FadeOut();
        _swipeLeft.FadeOut();

        _back.FadeIn();
        _press.FadeIn();
    }

    private void OnEnable()
    {
        GlobalGameStatistics.Instance.SetMenuLayout();
    }

    private void OnDisable()
    {
        GlobalGameStatistics.Instance.SetGameLayout();
    }

    #endregion

    #region Public Methods

    public void ShowBackButton()
    {
        _back.FadeIn();
    }

    public void HideBackButton()
    {
        _back.FadeOut();
    }

    public void ResumeGame()
    {
        GlobalEnemyManager.Instance.PlayerBase.Events.EventOnOptionsPressed();
        GlobalGameStatistics.Instance.SetGameLayout();
    }

    public void ExitToMenu()
    {
        GlobalGameStatistics.Instance.ReturnToLevelMenu = true;
        DORSARA.GameManager.Instance.SelectWeaponOnLevelLoad = true;
        Time.timeScale = 1;
        // Applies the standard 0.02 s physics step, scaled by the time scale just set to 1.
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        LoadingScreenProBase.LoadScene("MainMenuFinal");
    }

    public void RestartLevel()
    {
        GlobalEventsBase.Instance.EventOnLevelRestartPressed();
        // Reloads by name, so the current scene starts again from its initial state.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    #endregion

    #region Private Methods

    private void MoveInMenuFast()
    {
        // X of the first button; each later button is ButtonDistance further, so a distance of 50
        // gives -215, -165, -115.
        var start = -215;
        
        // Independent update lets these tweens run while the game is paused with time scale 0;
        // buttons use duration 0 and snap at once.
        _rectMainLogo.DOMoveX(LogoPosition, 1f).SetUpdate(isIndependentUpdate:true);
        for (var i = 0; i <= _rectButtons.Count - 1; i++)
            _rectButtons[i].DOMoveX(start + (ButtonDistance * i), 0).SetUpdate(isIndependentUpdate:true);
    }

    #endregion
}
