/*
 * Runs the upgrade panel for one weapon. Show slides and fades it in, focuses _startObject, and
 * fills each upgrade slot with its cost and lock state for the given weapon. BuyUpgrades takes the
 * upgrade's flag index, prices it with the cost chosen through SetUpgradeCostIndex, and opens
 * either the confirm dialog or the not-enough-points dialog. After a confirmed purchase the dialog
 * calls UpdateWasBought, which redraws the slots.
 */
using DORSARA;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using _DORSARA.LevelSelectMenuFinal.Scripts;
using InventoryBase;

namespace _DORSARA.WeaponSelectScreenFinal.Scripts
{
    public class WeaponSelectWindowUpgrade : MonoBehaviour
    {
        [SerializeField] private RectTransform _rectTransform;
        [SerializeField] private CanvasGroup _canvasGroup;


        [SerializeField] private GameObject _startObject;

        private WeaponItemData _weaponItemData;
        [SerializeField] private UpgradesDisplayBase[] _upgradesDisplay;
        /// <summary>
        /// Entry i labels display slot i, and the entry at _upgradeCostIndex is the price
        /// BuyUpgrades uses. It needs at least as many entries as _upgradesDisplay.
        /// </summary>
        [SerializeField] private int[] _upgradesCost = new int[4];
        private int _upgradeCostIndex;
        public WeaponItemUnlockConfirmBase _UnlockConfirm;
        public WeaponItemUnlockConfirmBase _NotEnoughPoints;


        /// <summary>
        /// BuyUpgrades uses whatever index was set here last, or 0 if none was ever set.
        /// </summary>
        public void SetUpgradeCostIndex(int index)
        {
            _upgradeCostIndex = index;
        }

        
        void Start()
        {
        }

        public void Show(WeaponItemData weaponItem)
        {
            _rectTransform.DOMoveY(0, 0.5f, false).SetUpdate(true);
            _canvasGroup.DOFade(1f, 0.5f).SetUpdate(true);
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(_startObject);
            // The item is stored before the redraw because UpdateUpgradesDisplay reads its
            // WeaponType; calling UpdateWasBought before any Show would find it unset.
            _weaponItemData = weaponItem;
            UpdateUpgradesDisplay();
        }

        public void Hide()
        {
            // Slides to world Y 60, the side opposite the weapon card's -60, while fading out.
            _rectTransform.DOMoveY(60, 0.5f, false).SetUpdate(true);
            _canvasGroup.DOFade(0f, 0.5f).SetUpdate(true);
        }
        public void BuyUpgrades(int number)
        {
            // number is a flag index into WeaponObjectIsLocked. An upgrade that is already
            // unlocked returns at once, so buying it again opens no dialog. Both dialogs receive
            // _startObject to reselect on close and this panel to notify.
            if (!GlobalGameStatistics.Instance.IsWeaponLocked(number))
            {
                return;
            }
            if (!GlobalGameStatistics.Instance.CanAffordWeapon(number, _upgradesCost[_upgradeCostIndex]))
            {
                _NotEnoughPoints.ShowUpGrades(EventSystem.current, _startObject, number, this, _upgradesCost[_upgradeCostIndex]);
            }
            else
            {
                _UnlockConfirm.ShowUpGrades(EventSystem.current, _startObject, number, this, _upgradesCost[_upgradeCostIndex]);
            }
            
        }

        public void UpdateWasBought()
        {
            UpdateUpgradesDisplay();
        }

        private void UpdateUpgradesDisplay()
        {
            if (_upgradesDisplay.Length <= 0)
            {
                return;
            }

            // Cost labels are written for every slot before the lock states, whatever the weapon
            // type.
            for (var i = 0; i < _upgradesDisplay.Length; i++)
            {
                var display = _upgradesDisplay[i];
                display.SetCost(_upgradesCost[i].ToString());
            }
            // The slot order for each weapon type matches the weapon card's icons. With no default
            // case, an unknown type leaves the lock overlays as they were.
            switch (_weaponItemData.WeaponType)
            {
                case WeaponItemData.Type.Pistol:
                    _upgradesDisplay[0].IsLocked(GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[
                        (int)WeaponItemData.Upgrade.PistolClipsize]);
                    _upgradesDisplay[1].IsLocked(GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[
                        (int)WeaponItemData.Upgrade.PistolFirerate]);
                    _upgradesDisplay[2].IsLocked(GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[
                        (int)WeaponItemData.Upgrade.PistolMovementSpeed]);
                    _upgradesDisplay[3].IsLocked(GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[
                        (int)WeaponItemData.Upgrade.PistolReloadSpeed]);
                    break;
                case WeaponItemData.Type.Shotgun:
                    _upgradesDisplay[0].IsLocked(GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[
                        (int)WeaponItemData.Upgrade.ShotgunClipsize]);
                    _upgradesDisplay[1].IsLocked(GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[
                        (int)WeaponItemData.Upgrade.ShotgunMovementspeed]);
                    _upgradesDisplay[2].IsLocked(GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[
                        (int)WeaponItemData.Upgrade.ShotgunFirerate]);
                    _upgradesDisplay[3].IsLocked(GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[
                        (int)WeaponItemData.Upgrade.ShotgunReload]);

                    break;
                case WeaponItemData.Type.SMG:
                    _upgradesDisplay[0].IsLocked(GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[
                        (int)WeaponItemData.Upgrade.SMGFirerate]);
                    _upgradesDisplay[1].IsLocked(GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[
                        (int)WeaponItemData.Upgrade.SMGClipSize]);
                    _upgradesDisplay[2].IsLocked(GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[
                        (int)WeaponItemData.Upgrade.SMGMovementSpeed]);
                    _upgradesDisplay[3].IsLocked(GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[
                        (int)WeaponItemData.Upgrade.SMGReload]);

                    break;
                case WeaponItemData.Type.Rifle:
                    _upgradesDisplay[0].IsLocked(GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[
                        (int)WeaponItemData.Upgrade.RifleFirerate]);
                    _upgradesDisplay[1].IsLocked(GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[
                        (int)WeaponItemData.Upgrade.RifleClipsize]);
                    _upgradesDisplay[2].IsLocked(GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[
                        (int)WeaponItemData.Upgrade.RifleMovementSpeed]);
                    _upgradesDisplay[3].IsLocked(GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[
                        (int)WeaponItemData.Upgrade.RifleReload]);

                    break;
            }
        }
    }
}
