/*
 * Shows and hides a modal dialog through its CanvasGroup and moves UI selection between the dialog
 * and the object selected before it. Show must get the previously selected object, because Hide
 * restores selection to it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

namespace _DORSARA.LevelSelectMenuFinal.Scripts
{
    public class DialogConfirmBase : MonoBehaviour
    {
        public CanvasGroup _CanvasGroup;
        private GameObject _lastSelected;
        public GameObject SelectedButton;

        public GameObject[] selectedObjetList;

        /// <summary>
        /// When set, Show also picks a button from selectedObjetList after a short delay,
        /// overriding SelectedButton.
        /// </summary>
        public bool SetSelectedDelayButton;
  
        public void Hide()
        {
            // Clearing first makes re-selecting the stored object register as a new selection.
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(_lastSelected);
            _CanvasGroup.alpha = 0;
            _CanvasGroup.blocksRaycasts = false;
            _CanvasGroup.interactable = false;
        }

        public void Show(GameObject lastSelected)
        {
            _CanvasGroup.alpha = 1;
            _CanvasGroup.interactable = true;
            _CanvasGroup.blocksRaycasts = true;
            _lastSelected = lastSelected;


            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(SelectedButton);

            if (SetSelectedDelayButton)
            {
                StartCoroutine(SetSelectedDelay());
            }
        }

        private IEnumerator SetSelectedDelay()
        {
            var isSet = false;
            // The short wait lets objects activated during the same frame become active in the
            // hierarchy first. Then the first entry that is active gets selected, and isSet skips
            // all later ones. If none is active, SelectedButton stays selected.
            yield return new WaitForSeconds(0.01f);
            foreach (var obj in selectedObjetList)
            {
                if(obj.activeInHierarchy && !isSet)
                {
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(obj);
                    isSet = true;
                }
            }
        }
    }
}
