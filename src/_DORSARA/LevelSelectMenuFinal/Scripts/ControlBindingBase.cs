/*
 * Opens the control mapper while hiding and disabling the menu CanvasGroups behind it, and
 * restores them on close.
 */
using Rewired.UI.ControlMapper;
using DORSARA;
using UnityEngine;
using UnityEngine.EventSystems;

namespace _DORSARA.LevelSelectMenuFinal.Scripts
{
    public class ControlBindingBase : MonoBehaviour
    {
        private ControlMapper ControlMapper1;
        public bool           DoFindObject;
        public ControlMapper  ControlMapper;
        public CanvasGroup    CanvasGroup;
        public CanvasGroup    CanvasGroup1;
        public CanvasGroup    CanvasGroup2;
        
        public void OpenControlBinding()
        {
            ControlMapper.Open();
            CanvasGroup.alpha = 0;
            CanvasGroup.interactable = false;
        }
        
        public void CloseControlBinding()
        {
            
            CanvasGroup.alpha = 1;
            CanvasGroup.interactable = true;

            // CanvasGroup1 and CanvasGroup2 are restored only when DoFindObject is set, pairing
            // this with OpenControlBindingFind. After plain OpenControlBinding they were never
            // hidden.
            if (DoFindObject)
            {
                CanvasGroup1.alpha = 1;
                CanvasGroup1.interactable = true;
                CanvasGroup2.alpha = 1;
                CanvasGroup2.interactable = true;
            }
        }

        /// <summary>
        /// Hides all three groups. OpenControlBinding hides only the first.
        /// </summary>
        public void OpenControlBindingFind()
        {
            ControlMapper.Open();
            CanvasGroup.alpha = 0;
            CanvasGroup.interactable = false;
            CanvasGroup1.alpha = 0;
            CanvasGroup1.interactable = false;
            CanvasGroup2.alpha = 0;
            CanvasGroup2.interactable = false;
        }
    }
}
