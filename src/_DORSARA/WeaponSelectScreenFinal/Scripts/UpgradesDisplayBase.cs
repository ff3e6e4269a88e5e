/*
 * Shows one upgrade slot's cost label and a lock overlay that is fully opaque while locked and
 * invisible once unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace _DORSARA.WeaponSelectScreenFinal.Scripts
{
    public class UpgradesDisplayBase : MonoBehaviour
    {
        public CanvasGroup _lockedCanvas;
        public Text _costText;

        public void IsLocked(bool locked)
        {
            _lockedCanvas.alpha = locked ? 1 : 0;
        }

        public void SetCost(string text)
        {
            _costText.text = text;
        }
    }
}
