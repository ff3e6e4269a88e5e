/*
 * Controls one weapon card on the weapon select screen. It shows the weapon's stats on four
 * sliders and marks the card and its four upgrade icons as locked or not from the player's
 * WeaponObjectIsLocked flags. Selecting an unlocked weapon equips it and starts the level.
 * Selecting a locked one opens either the confirm dialog or the not-enough-points dialog, and the
 * confirm dialog calls WeaponWasBought after a purchase. The card also trades places with its
 * WeaponSelectWindowUpgrade panel, tweening one in and the other out and relabelling the two
 * shared buttons.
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
    public class WeaponSelectWindowBase : MonoBehaviour
    {
        [SerializeField] private UiSliderValue _sliderFireRate;
        [SerializeField] private UiSliderValue _sliderMovement;
        [SerializeField] private UiSliderValue _sliderClipSize;
        [SerializeField] private UiSliderValue _sliderReloadSpeed;
        [SerializeField] private WeaponItemData _weaponItemData;
        [SerializeField] private WeaponSelectWindowUpgrade _selectWindowUpgrade;
        [SerializeField] private GameObject CanvasTop;
        [SerializeField] private RectTransform _rectTransform;
        [SerializeField] private CanvasGroup _canvasGroup;
        [SerializeField] private CanvasGroup _canvasLocked;

        [SerializeField] private ButtonInteractBase _buttonSelect;
        [SerializeField] private ButtonInteractBase _buttonBack;
        [SerializeField] private Text _selecttText;
        [SerializeField] private Text _backText;

        public WeaponItemUnlockConfirmBase _UnlockConfirm;
        public WeaponItemUnlockConfirmBase _NotEnoughPoints;
        [SerializeField] private UpgradesDisplayBase[] _upgradesDisplay;
        public AudioSource _AudioSource;
        public GameObject UnlockedWindowPrefab;
        /// <summary>
        /// Slot of this weapon in the player's WeaponObjectIsLocked array; the same array also
        /// holds the upgrade flags, reached by casting WeaponItemData.Upgrade values.
        /// </summary>
        public int index;
        public WeaponSelectionMenuFinalBase _WeaponSelectionMenuFinal;
        private Camera _mainCamera;
        [SerializeField] private Text _lockedCost;

        void Start()
        {
            // Switches GlobalGameStatistics to the menu layout; StartGameWithWeapon switches it to
            // the game layout.
            GlobalGameStatistics.Instance.SetMenuLayout();
            ShowStats();
            _lockedCost.text = _weaponItemData.UnlockCost.ToString();
            // The overlay is opaque while the weapon's flag is set. WeaponWasBought later hides it
            // without rereading the flag.
            _canvasLocked.alpha = GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[index] ? 1f : 0f;
            UpdateUpgradesDisplay();
        }

        /// <summary>
        /// A false lock flag means the upgrade is owned, so a stat shows its Upgraded value in that
        /// case and its base value otherwise. Shotgun reload, SMG movement and reload, and Rifle
        /// reload read no flag and always show base values. An unknown weapon type throws.
        /// </summary>
        private void ShowStats()
        {
            switch (_weaponItemData.WeaponType)
            {
                case WeaponItemData.Type.Pistol:
                    // Fire rate is shown as 100 minus the value times 100, so a smaller rate gives
                    // a fuller bar; for example, FireRate 0.25 shows 75 and FireRateUpgraded 0.15
                    // shows 85.
                    _sliderFireRate.Value = !GlobalGameStatistics.Instance._playerData
                                                .WeaponObjectIsLocked[(int)WeaponItemData.Upgrade.PistolFirerate]
                        ? 100f - _weaponItemData.FireRateUpgraded * 100f
                        : 100f - _weaponItemData.FireRate * 100f;
                    _sliderMovement.Value = !GlobalGameStatistics.Instance._playerData
                        .WeaponObjectIsLocked[(int)WeaponItemData.Upgrade.PistolMovementSpeed]
                        ? _weaponItemData.MovementSpeedUpgraded
                        : _weaponItemData.MovementSpeed;
                    _sliderClipSize.Value = !GlobalGameStatistics.Instance._playerData
                        .WeaponObjectIsLocked[(int)WeaponItemData.Upgrade.PistolClipsize]
                        ? _weaponItemData.ClipSizeUpgraded
                        : _weaponItemData.ClipSize;
                    _sliderReloadSpeed.Value = !GlobalGameStatistics.Instance._playerData
                        .WeaponObjectIsLocked[(int)WeaponItemData.Upgrade.PistolReloadSpeed]
                        ? _weaponItemData.ReloadSpeedUpgraded
                        : _weaponItemData.ReloadSpeed;
                    break;
                case WeaponItemData.Type.Shotgun:
                    _sliderFireRate.Value = !GlobalGameStatistics.Instance._playerData
                                                .WeaponObjectIsLocked[(int)WeaponItemData.Upgrade.ShotgunFirerate]
                        ? 100f - _weaponItemData.FireRateUpgraded * 100f
                        : 100f - _weaponItemData.FireRate * 100f;
                    _sliderMovement.Value = !GlobalGameStatistics.Instance._playerData
                        .WeaponObjectIsLocked[(int)WeaponItemData.Upgrade.ShotgunMovementspeed]
                        ? _weaponItemData.MovementSpeedUpgraded
                        : _weaponItemData.MovementSpeed;
                    _sliderClipSize.Value = !GlobalGameStatistics.Instance._playerData
                        .WeaponObjectIsLocked[(int)WeaponItemData.Upgrade.ShotgunClipsize]
                        ? _weaponItemData.ClipSizeUpgraded
                        : _weaponItemData.ClipSize;
                    _sliderReloadSpeed.Value = _weaponItemData.ReloadSpeed;
                    break;
                case WeaponItemData.Type.SMG:
                    _sliderFireRate.Value = !GlobalGameStatistics.Instance._playerData
                                                .WeaponObjectIsLocked[(int)WeaponItemData.Upgrade.SMGFirerate]
                        ? 100f - _weaponItemData.FireRateUpgraded * 100f
                        : 100f - _weaponItemData.FireRate * 100f;
                    _sliderMovement.Value = _weaponItemData.MovementSpeed;
                    _sliderClipSize.Value = !GlobalGameStatistics.Instance._playerData
                        .WeaponObjectIsLocked[(int)WeaponItemData.Upgrade.SMGClipSize]
                        ? _weaponItemData.ClipSizeUpgraded
                        : _weaponItemData.ClipSize;
                    _sliderReloadSpeed.Value = _weaponItemData.ReloadSpeed;
                    break;
                case WeaponItemData.Type.Rifle:
                    _sliderFireRate.Value = !GlobalGameStatistics.Instance._playerData
                                                .WeaponObjectIsLocked[(int)WeaponItemData.Upgrade.RifleFirerate]
                        ? 100f - _weaponItemData.FireRateUpgraded * 100f
                        : 100f - _weaponItemData.FireRate * 100f;
                    _sliderMovement.Value = !GlobalGameStatistics.Instance._playerData
                        .WeaponObjectIsLocked[(int)WeaponItemData.Upgrade.RifleMovementSpeed]
                        ? _weaponItemData.MovementSpeedUpgraded
                        : _weaponItemData.MovementSpeed;
                    _sliderClipSize.Value = !GlobalGameStatistics.Instance._playerData
                        .WeaponObjectIsLocked[(int)WeaponItemData.Upgrade.RifleClipsize]
                        ? _weaponItemData.ClipSizeUpgraded
                        : _weaponItemData.ClipSize;
                    _sliderReloadSpeed.Value = _weaponItemData.ReloadSpeed;
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Called by the confirm dialog after a purchase. It only hides the overlay; stats and
        /// icons refresh on the next Show.
        /// </summary>
        public void WeaponWasBought()
        {
            _canvasLocked.alpha = 0f;
        }

        private void SetWeaponLocked()
        {
        }

        public void OnPointerEnter()
        {
            // Hovering selects this card, so mouse and controller share a single selection.
            EventSystem.current.SetSelectedGameObject(gameObject);
        }

        /// <summary>
        /// For an unlocked weapon, the item is passed to EquipWeaponFromMenu before the fade and
        /// start events fire and the player becomes Alive. Then the menu re-enables its camera, the
        /// layout switches to game, and the whole top canvas is destroyed. If GlobalEnemyManager
        /// has no instance, nothing happens. For a locked weapon, CanAffordWeapon picks which
        /// dialog opens; both receive this card as the object to reselect and as the window to
        /// notify.
        /// </summary>
        public void StartGameWithWeapon()
        {
            if (!GlobalGameStatistics.Instance.IsWeaponLocked(index))
            {
                var gem = GlobalEnemyManager.Instance;
                if (gem != null)
                {
                    var player = GlobalEnemyManager.Instance.PlayerBase;
                    player.GetComponent<PlayerBaseEquipWeapon>().EquipWeaponFromMenu(_weaponItemData);
                    player.Events.EventOnStartFadeFromBlack();
                    GlobalEventsBase.Instance.EventOnLevelGameStarted();
                    player.PlayerState = PlayerBase.State.Alive;
                    // StartLevel turns the main camera back on; it was disabled when the menu
                    // woke.
                    _WeaponSelectionMenuFinal.StartLevel();
                    GlobalGameStatistics.Instance.SetGameLayout();
                    Destroy(CanvasTop);
                }
            }
            else
            {
                if (!GlobalGameStatistics.Instance.CanAffordWeapon(index, _weaponItemData.UnlockCost))
                {
                    _NotEnoughPoints.Show(EventSystem.current, gameObject, _weaponItemData, index, this);
                }
                else
                {
                    _UnlockConfirm.Show(EventSystem.current, gameObject, _weaponItemData, index, this);
                }
            }
        }

        /// <summary>
        /// Each weapon type maps the four icons to upgrades in its own order: Pistol is clip size,
        /// fire rate, movement, reload, while SMG and Rifle start with fire rate. An empty array
        /// skips the update, and any non-empty array needs at least four entries.
        /// </summary>
        private void UpdateUpgradesDisplay()
        {
            if (_upgradesDisplay.Length <= 0)
            {
                return;
            }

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
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        public void Show()
        {
            // SetUpdate(true) makes these DOTween tweens run on unscaled time, so they still play
            // while Time.timeScale is 0. Show slides the card's world Y to 0 and fades it in; Hide
            // sends it to -60 and fades it out.
            _rectTransform.DOMoveY(0, 0.5f, false).SetUpdate(true);
            _canvasGroup.DOFade(1f, 0.5f).SetUpdate(true);
            // Focus moves onto the card only when the last input came from a controller, which
            // leaves a mouse user's selection alone.
            if (GlobalGameEventsBase.Instance.LastUsedController == GlobalGameEventsBase.LastController.Controller)
            {
                EventSystem.current.SetSelectedGameObject(null);
                EventSystem.current.SetSelectedGameObject(gameObject);
                Debug.Log("HAS A CONTROLLER SET IT ");
            }

            // Stats and icons are reread on every Show, so upgrades bought in the upgrade panel
            // appear on return.
            UpdateUpgradesDisplay();
            ShowStats();
            _AudioSource.Play();

            // While the card is shown, the two shared buttons read SELECT and UPGRADE WEAPON; Hide
            // relabels them BUY UPGRADE and BACK for the upgrade panel.
            _selecttText.text = "SELECT";
            _backText.text = "UPGRADE WEAPON";
        }


        public void Hide()
        {
            _rectTransform.DOMoveY(-60, 0.5f, false).SetUpdate(true);
            _canvasGroup.DOFade(0f, 0.5f).SetUpdate(true);
            _AudioSource.Play();

            _selecttText.text = "BUY UPGRADE";
            _backText.text = "BACK";
        }

        /// <summary>
        /// The upgrade panel opens only for a weapon that is already unlocked.
        /// </summary>
        public void ShowUpgradeWindow()
        {
            if (GlobalGameStatistics.Instance.IsWeaponLocked(index))
            {
                return;
            }

            _selectWindowUpgrade.Show(_weaponItemData);
            Hide();
        }

        public void HideUpgradeWindow()
        {
            _selectWindowUpgrade.Hide();
            // Closing the upgrade panel reopens this card, which also rereads its stats and icons.
            Show();
        }
    }
}
