/*
 * Drives the weapon detail panel of the selection screen. Start finds the player's inventory,
 * spawns a points HUD and slides it in. UpdateDisplay fills in the name, image and four stat
 * meters and switches the start button between START and UNLOCK by lock state. SelectButtonPressed
 * checks the lock of the given index but equips the data last passed to UpdateDisplay, then fades
 * in, sets the player alive, slides the HUD out and destroys the top canvas. Start must run before
 * the other calls, because they use the inventory and HUD it sets.
 */
using _DORSARA.HUD.HeadsUpDisplayBase;
using DORSARA;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace InventoryBase
{
    public class WeaponItemDisplayInfoBase : MonoBehaviour
    {
        public Text NameText;
        public Image WeaponDisplay;
        public WeaponItemDisplayInfoLockedOverlayBase InfoLockedOverlay;
        public GameObject CanvasTop;
        public GameObject StartButton;
        public Text StartButtonText;
        private EventSystem _eventSystem;
        public WeaponItemUnlockConfirmBase _UnlockConfirm;
        public WeaponItemUnlockConfirmBase _NotEnoughPoints;
        
        public WeaponStatsMeterDisplayBase WeaponStats1;
        public WeaponStatsMeterDisplayBase WeaponStats2;
        public WeaponStatsMeterDisplayBase WeaponStats3;
        public WeaponStatsMeterDisplayBase WeaponStats4;
        
        public EventSystem EventSystem => _eventSystem;

        private WeaponItemData _data;
        private WeaponInventoryBase _inventoryBase;
        private HUDShowPlayerPoints _HudShowPlayerPoints;
        public GameObject PlayerPointsPrefab;

        private void Awake()
        {
            // Cached in Awake so WeaponItemScreenLayoutBase can set the initial selection through
            // EventSystem during its own Start.
            _eventSystem = (EventSystem) FindObjectOfType(typeof(EventSystem));
        }

        private void Start()
        {
            // Prefers the inventory on the player object registered with the enemy manager, and
            // falls back to any inventory in the scene.
            _inventoryBase = GlobalEnemyManager.Instance.PlayerBase.GetComponent<WeaponInventoryBase>();
            
            if (_inventoryBase == null)
            {
                _inventoryBase = FindObjectOfType<WeaponInventoryBase>();
            }

            var pointsHud = Instantiate(PlayerPointsPrefab);
            // The HUD component may sit on a child of the spawned prefab, so the search includes
            // children.
            _HudShowPlayerPoints = pointsHud.transform.GetComponentInChildren<HUDShowPlayerPoints>();
            _HudShowPlayerPoints.MoveIn();
        }

        public void UpdateDisplay( WeaponItemData data , int index)
        {
            _data = data;
            
            NameText.text = data.ItemName;
            WeaponDisplay.sprite = data.HighDisplay;
            
            // Stats are rounded for the meters; Mathf.RoundToInt rounds halves to even, so 2.5
            // shows as 2.
            WeaponStats1.UpdateValueSlow(Mathf.RoundToInt(data.ClipSize), "CLIP SIZE");
            WeaponStats2.UpdateValueSlow(Mathf.RoundToInt(data.ReloadSpeed), "RELOAD SPEED");
            WeaponStats3.UpdateValueSlow(Mathf.RoundToInt(data.FireRate), "FIRE RATE");
            WeaponStats4.UpdateValueSlow(Mathf.RoundToInt(data.MovementSpeed), "MOVEMENT SPEED");

            // Lock state comes from the inventory slot at index, not from the data asset, so both
            // must follow the same slot order.
            if (!_inventoryBase.IsWeaponLocked(index))
            {
                InfoLockedOverlay.Hide();
                StartButtonText.text = "START";
                StartButton.GetComponent<Image>().color = Color.green;
            }
            else
            {
                InfoLockedOverlay.Show();
                InfoLockedOverlay.SetUnlockCost(data.UnlockCost);
                StartButtonText.text = "UNLOCK";
                StartButton.GetComponent<Image>().color = Color.red;
            }

            // Refreshed on every update, so a purchase made since the last hover shows up.
            _HudShowPlayerPoints.UpdateScore();
        }

        private GameObject _lastSelected;

        public void SelectButton(GameObject lastselected, int index)
        {
            _lastSelected = lastselected;

            SelectButtonPressed(index);
        }

        public void SelectButtonPressed(int index)
        {
            //equip and load level
            if (!_inventoryBase.IsWeaponLocked(index))
            {
                var playerBase = GlobalEnemyManager.Instance.PlayerBase;
                playerBase.GetComponent<PlayerBaseEquipWeapon>().EquipWeaponFromMenu(_data);
                playerBase.Events.EventOnStartFadeFromBlack();
                playerBase.PlayerState = PlayerBase.State.Alive;
                _HudShowPlayerPoints.MoveOut();
                Destroy(CanvasTop);
            }
        }

        /// <summary>
        /// Called after a purchase to refresh the points readout and flash it.
        /// </summary>
        public void WeaponWasBought()
        {
            _HudShowPlayerPoints.UpdateScore();
            _HudShowPlayerPoints.FlashForPointUpdate();
        }
    }
}
