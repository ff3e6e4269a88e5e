/*
 * Shows or hides a locked-weapon overlay by setting its canvas group's alpha to 1 or 0, and prints
 * the unlock cost with a trailing p, so 150 becomes 150p.
 */
using UnityEngine;
using UnityEngine.UI;

namespace InventoryBase
{
    public class WeaponItemDisplayInfoLockedOverlayBase : MonoBehaviour
    {
        [SerializeField] private CanvasGroup _canvasGroup;
        [SerializeField] private Text _unlockCostText;
    
        public void Show()
        {
            _canvasGroup.alpha = 1;
        }

        public void Hide()
        {
            _canvasGroup.alpha = 0;
        }

        public void SetUnlockCost(int cost)
        {
            _unlockCostText.text = cost + "p";
        }

    }
}
