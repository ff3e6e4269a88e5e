/*
 * Controls the level-restart menu. On Start it selects the default button and fades in while
 * ignoring time scale. While the menu is enabled, the player's reload input also restarts the
 * level. The two public actions differ only in the weapon-selection flag and in the layout switch,
 * and both then reload the active scene.
 */
using DG.Tweening;
using DORSARA;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelRestartMenuBase : MonoBehaviour
{
    [SerializeField]
    private GameObject _selectedButton;
    [SerializeField] 
    private CanvasGroup _canvasGroup;
    private PlayerBase _playerBase;
    
    private void Start()
    {
        GlobalEventsBase.Instance.EventSystem.SetSelectedGameObject(_selectedButton);
        DOTween.To(() => _canvasGroup.alpha, x => _canvasGroup.alpha = x, 1, 1f).SetUpdate(true);
        GlobalGameStatistics.Instance.SetMenuLayout();
    }

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable means reload presses restart the level
        // only while this menu is enabled.
        GlobalEnemyManager.Instance.PlayerBase.Events.OnReloadPressed += OnPressedReload;
    }

    private void OnDisable()
    {
        GlobalEnemyManager.Instance.PlayerBase.Events.OnReloadPressed -= OnPressedReload;

    }

    private void OnPressedReload()
    {
        RestartLevel();
    }
    
    public void RestartLevel()
    {
        GameManager.Instance.SelectWeaponOnLevelLoad = false;
        
        // Only this path switches back to the game layout. SelectNewWeapon leaves the menu layout
        // in place.
        GlobalGameStatistics.Instance.SetGameLayout();
        GlobalEventsBase.Instance.EventOnLevelRestartPressed();
        
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void SelectNewWeapon()
    {
        GameManager.Instance.SelectWeaponOnLevelLoad = true;

        GlobalEventsBase.Instance.EventOnLevelRestartPressed();

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
