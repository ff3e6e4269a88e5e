/*
 * Swaps between pause-menu panels by hiding the current one before showing the requested one, and
 * returns to the "Menu" scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace _DORSARA.HUD.Scripts
{
    public class PauseMenuBase : MonoBehaviour
    {
        public PauseMenuDisplayBase _menuMain;
        public GameObject FirstSelected;

    private PauseMenuDisplayBase _currentMenu;

    private void Start()
    {
        // ShowMenu depends on this, because before Start runs, _currentMenu is null.
        _currentMenu = _menuMain;

        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(FirstSelected);
    }

    public void ShowMenu(PauseMenuDisplayBase menu)
    {
        _currentMenu.Hide();

        _currentMenu = menu;

        _currentMenu.Show();
    }

    public void ExitToLevelSelect()
    {
        // Time.timeScale carries over scene loads, so it is set back to 1 before loading.
        Time.timeScale = 1f;
        LoadingScreenProBase.LoadScene("Menu");
    }
}
}
