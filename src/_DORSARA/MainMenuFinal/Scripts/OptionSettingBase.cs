/*
 * Slides the options panel in and out and holds its debug switches. Activate remembers the object
 * selected before opening, slides the panel to local X 470 and selects its first control.
 * Deactivate slides it out to 1500 and returns selection to the remembered object; DeactivateCold
 * hides the panel the same way but leaves selection alone. The remaining handlers write straight
 * into GlobalGameStatistics.
 */
using DG.Tweening;
using DORSARA;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace _DORSARA.MainMenuFinal.Scripts {
    public class OptionSettingBase : MonoBehaviour {

        [SerializeField]
        private GameObject _firstSelected;

        [SerializeField]
        private RectTransform _baseTransform;
        [SerializeField]
        private CanvasGroup _canvasGroup;


        private GameObject _lastSelected;


        public Toggle _toggle;

        public void Activate(GameObject last)
        {

            _lastSelected = last;


            // SetUpdate(true) runs these tweens on unscaled time, so the panel still moves while
            // timeScale is 0.
            _baseTransform.DOLocalMoveX(470, 0.5f).SetUpdate(true);
            _canvasGroup.DOFade(1, 1).SetUpdate(true);
            _canvasGroup.interactable = true;

            // Clearing first makes selecting _firstSelected a fresh selection even if it was
            // already selected.
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(_firstSelected);

        }

        public void Deactivate()
        {
            _baseTransform.DOLocalMoveX(1500, 0.5f).SetUpdate(true);
            _canvasGroup.DOFade(0, 1).SetUpdate(true);

            _canvasGroup.interactable = false;

            EventSystem.current.SetSelectedGameObject(null);
            // If Activate never ran, _lastSelected is null and nothing ends up selected.
            EventSystem.current.SetSelectedGameObject(_lastSelected);
        }

        public void DeactivateCold()
        {
            _baseTransform.DOLocalMoveX(1500, 0.5f).SetUpdate(true);
            _canvasGroup.DOFade(0, 1).SetUpdate(true);

            _canvasGroup.interactable = false;
        }

        public void ToggleGodMode(bool change)
        {
            GlobalGameStatistics.Instance._playerData.DEBUG_Godmode = change;
        }
        public void OnlockAllLevels()
        {
            GlobalGameStatistics.Instance.UnlockAllLevels();
        }
        public void OnlockAllWeapons()
        {
            // Despite the method name, this only calls DebugAddPoints.
            GlobalGameStatistics.Instance.DebugAddPoints();
        }
        public void OnlockAllUpgrades()
        {
            GlobalGameStatistics.Instance.UnlockAllUpgrades();
        }
        void Start()
        {
            // The toggle is optional; when it is assigned, it mirrors the stored god-mode flag at
            // start.
            if (_toggle != null)
                _toggle.isOn = GlobalGameStatistics.Instance._playerData.DEBUG_Godmode;
        }
    }
}
