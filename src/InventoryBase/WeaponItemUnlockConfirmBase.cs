/*
 * Runs a modal panel that asks the player to confirm spending points on either a whole weapon or
 * one weapon upgrade. A caller opens it with Show or ShowUpGrades, which bring the panel to the
 * front and make it clickable. They move controller focus onto SelectedButton, raise the
 * post-process volume's weight to 1 and play a sound, while remembering the previously selected
 * object and the window that asked. The confirm button then calls UnlockWeapon or UnlockUpgrades,
 * which pass the purchase to GlobalGameStatistics.BuyWeapon, tell the asking window to refresh,
 * and close the panel so focus returns to the remembered object.
 */
using _DORSARA.WeaponSelectScreenFinal.Scripts;
using DG.Tweening;
using DORSARA;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

namespace InventoryBase
{
    public class WeaponItemUnlockConfirmBase : MonoBehaviour
    {
        public CanvasGroup CanvasGroup;
        public GameObject SelectedButton;
        private GameObject _lastSelected;
        private EventSystem _eventSystem;

        [SerializeField] private RectTransform _rectTransform;
        private WeaponSelectWindowBase _displayInfoBase;

        private WeaponSelectWindowUpgrade _upgrades;

        public Text _Text;
        private int weaponIndex;
        private int _unlockCost;
        private WeaponItemData _weaponItemData;
        public PostProcessVolume _BlurPostProcessVolume;
        public AudioSource _enableSound;
        public AudioSource _enableSoundNoPoints;

        public void Show(EventSystem eventSystem, GameObject lastSelected, WeaponItemData data, int index,
            WeaponSelectWindowBase weaponWindow)
        {
            // Moving it to the last sibling makes it draw over, and receive clicks before, the
            // other children of the same parent.
            _rectTransform.SetAsLastSibling();
            CanvasGroup.alpha = 1f;
            CanvasGroup.interactable = true;
            CanvasGroup.blocksRaycasts = true;
            _lastSelected = lastSelected;
            _eventSystem = eventSystem;
            // Clearing the selection first makes the EventSystem send fresh deselect and select
            // events even when SelectedButton was already selected.
            _eventSystem.SetSelectedGameObject(null);
            _eventSystem.SetSelectedGameObject(SelectedButton);
            _Text.text = "UNLOCK " + data.ItemName + "?";
            weaponIndex = index;
            _weaponItemData = data;
            _displayInfoBase = weaponWindow;
            _BlurPostProcessVolume.weight = 1f;

            _enableSound.Play();
        }

        public void Hide()
        {
            _eventSystem.SetSelectedGameObject(null);
            _eventSystem.SetSelectedGameObject(_lastSelected);
            CanvasGroup.alpha = 0f;
            CanvasGroup.blocksRaycasts = false;
            CanvasGroup.interactable = false;
            _BlurPostProcessVolume.weight = 0f;
        }

        #region upgrade

        public void ShowUpGrades(EventSystem eventSystem, GameObject lastSelected, int index,
            WeaponSelectWindowUpgrade upgradeWindow, int cost)
        {
            _rectTransform.SetAsLastSibling();
            CanvasGroup.alpha = 1f;
            CanvasGroup.interactable = true;
            CanvasGroup.blocksRaycasts = true;
            _lastSelected = lastSelected;
            _eventSystem = eventSystem;
            _eventSystem.SetSelectedGameObject(null);
            _eventSystem.SetSelectedGameObject(SelectedButton);
            _unlockCost = cost;
            _Text.text = "UNLOCK UPGRADE?";
            weaponIndex = index;
            _upgrades = upgradeWindow;
            _BlurPostProcessVolume.weight = 1f;
            _enableSound.Play();
        }

        public void HideUpgrades()
        {
            _eventSystem.SetSelectedGameObject(null);
            _eventSystem.SetSelectedGameObject(_lastSelected);
            CanvasGroup.alpha = 0f;
            CanvasGroup.blocksRaycasts = false;
            CanvasGroup.interactable = false;
            _BlurPostProcessVolume.weight = 0f;
        }

        #endregion

        /// <summary>
        /// Needs a preceding Show, because only Show sets _weaponItemData and _displayInfoBase. The
        /// price here comes from the item data, not from _unlockCost.
        /// </summary>
        public void UnlockWeapon()
        {
            GlobalGameStatistics.Instance.BuyWeapon(weaponIndex, _weaponItemData.UnlockCost);
            _displayInfoBase.WeaponWasBought();
            GlobalGameStatistics.Instance.UnlockTrophy("This is my gun!", "First weapon unlocked", 4);
            GlobalGameStatistics.Instance.TrophyCheckWeaponsAndUpgrades();
            GlobalGameStatistics.Instance.TrophyCheckFirstweapon();
            Hide();
        }

        /// <summary>
        /// Needs a preceding ShowUpGrades, which sets _unlockCost and _upgrades. Here weaponIndex
        /// is the upgrade's flag index, passed through the same BuyWeapon call a weapon uses. It
        /// closes with Hide, which performs the same steps as HideUpgrades.
        /// </summary>
        public void UnlockUpgrades()
        {
            GlobalGameStatistics.Instance.BuyWeapon(weaponIndex, _unlockCost);
            _upgrades.UpdateWasBought();
            GlobalGameStatistics.Instance.TrophyCheckWeaponsAndUpgrades();
            Hide();
        }
    }
}
