/*
 * Equips the player's starting weapon in Start. The weapon remembered in GameManager is equipped
 * when the level has no weapon selection and uses weapons; in two-player mode _twoPlayerEquip is
 * equipped afterwards and so becomes LastSelectedWeapon.
 */
using UnityEngine;

namespace DORSARA
{
    [RequireComponent(typeof(PlayerBaseWeaponHandler))]
    public class PlayerBaseEquipWeapon : MonoBehaviour
    {
        private GameObject _weapon;
        private WeaponBase _weaponBase;
        private PlayerBase _playerBase;

        public WeaponItemData _twoPlayerEquip;

        // Use this for initialization
        void Start()
        {
            _playerBase = GetComponent<PlayerBase>();

            if (!GameManager.Instance.SelectWeaponOnLevelLoad && GameManager.Instance.LastSelectedWeapon != null)   //if current level isnt weapon select
            {
                if (!_playerBase.IsNonWeaponLevel)
                    EquipWeaponFromMenu(GameManager.Instance.LastSelectedWeapon);
            }

            if (_playerBase.IsTwoPlayer)
            {
                EquipWeaponFromMenu(_twoPlayerEquip);
            }
        }

        public void EquipWeaponFromMenu(WeaponItemData weapon)
        {
            // Spawns the prefab at the world origin with a kinematic rigidbody; its WeaponBase is
            // passed to the changed-weapon event.
            _weapon = Instantiate(weapon.PrefabObject, Vector3.zero, Quaternion.Euler(0, 0, 0));
            _weapon.GetComponent<Rigidbody>().isKinematic = true;
            _weaponBase = _weapon.GetComponent<WeaponBase>();
            GameManager.Instance.LastSelectedWeapon = weapon;

            _playerBase.Events.EventOnChangedWeapon(_weaponBase);
        }
    }
}
