/*
 * Gives an enemy its starting weapon. At Start the serialized type picks one of four equip
 * methods. Each method loads a weapon prefab by name from Resources, makes its rigidbody
 * kinematic, flags it as enemy-owned and picked up, and parents it to the attach point. The
 * resulting WeaponBase is then handed to the enemy's BasicContextProvider, and rifles and shotguns
 * also set the weapon idle flag. In the editor, Reset finds the attach point and provider, and
 * OnDrawGizmos shows an icon for the chosen type.
 */
#region

using System;
using UnityEngine;

#endregion

namespace DORSARA
{
    public class EnemyWeaponEquip : MonoBehaviour
    {
        #region Enum

        /// <summary>
        /// The explicit numbers are what Unity stores for a serialized enum, so renumbering a
        /// member changes the weapon already chosen on existing enemies.
        /// </summary>
        public enum Type
        {
            Pistol = 0,

            Shotgun = 1,

            Rifle = 2,

            SMG = 3,
        }

        #endregion

        #region Fields

        [SerializeField]
        public Type _weaponType;

        private GameObject _weapon;

        private WeaponBase _weaponBase;

        [SerializeField]
        private Transform _attach;

        [SerializeField]
        private BasicContextProvider _context;

        #endregion

        #region Unity_Methods

        private void Start()
        {
            CheckWeaponType();
            // Must follow CheckWeaponType, which sets _weaponBase; an enum value matching no case
            // leaves it null.
            _context.Weapon = _weaponBase;
            if (_weaponType == Type.Rifle || _weaponType == Type.Shotgun)
            {
                _context.SetWeaponIdle(true);
            }
        }

        public void OnDrawGizmos()
        {
            if (_weaponType == Type.SMG)
            {
                Gizmos.DrawIcon(transform.position, "/DORSARA/Gizmo_WeaponSMG.png");
            }
            else if (_weaponType == Type.Pistol)
            {
                Gizmos.DrawIcon(transform.position, "/DORSARA/Gizmo_WeaponPistol.png");
            }
            else if (_weaponType == Type.Rifle)
            {
                Gizmos.DrawIcon(transform.position, "/DORSARA/Gizmo_WeaponRifle.png");
            }
            else if (_weaponType == Type.Shotgun)
            {
                Gizmos.DrawIcon(transform.position, "/DORSARA/Gizmo_WeaponShotgun.png");
            }
        }

        private void Reset()
        {
            // The attach point must be a transform named PistolAttach for this lookup to fill the
            // field.
            _attach = transform.FindDeepChild("PistolAttach");
            _context = GetComponent<BasicContextProvider>();
        }

        #endregion

        #region Methods

        private void CheckWeaponType()
        {
            switch (_weaponType)
            {
                case Type.Pistol:
                    EquipPistolSingle();
                    break;

                case Type.Rifle:
                    EquipRifleSingle();
                    break;

                case Type.Shotgun:
                    EquipShotgunSingle();
                    break;

                case Type.SMG:
                    EquipSMGSingle();
                    break;
            }
        }

        private void EquipPistolSingle()
        {
            // Resources.Load needs a prefab of this name under a Resources folder; if none exists
            // it returns null and Instantiate fails. Spawning at the attach point's pose, then
            // parenting and zeroing the local position and rotation, pins the weapon to the attach
            // point so it moves with it.
            _weapon = Instantiate(Resources.Load("PickupPistolBase", typeof(GameObject)), _attach.position, _attach.rotation) as GameObject;
            // Kinematic so physics does not pull the weapon away from the attach point while it is
            // carried.
            _weapon.GetComponent<Rigidbody>().isKinematic = true;
            _weaponBase = _weapon.GetComponent<WeaponBase>();
            // Both flags are set before the weapon is handed to the enemy's context in Start.
            _weaponBase.IsEnemyOwned = true;
            _weaponBase.IsPickedUp = true;
            _weapon.transform.parent = _attach;
            _weapon.transform.localPosition = Vector3.zero;
            _weapon.transform.localRotation = Quaternion.identity;
        }

        private void EquipShotgunSingle()
        {
            // Same steps as EquipPistolSingle with the shotgun prefab; the four equip methods
            // differ only in the prefab name.
            _weapon = Instantiate(Resources.Load("PickupShotgunBase", typeof(GameObject)), _attach.position, _attach.rotation) as GameObject;
            _weapon.GetComponent<Rigidbody>().isKinematic = true;
            _weaponBase = _weapon.GetComponent<WeaponBase>();
            _weaponBase.IsEnemyOwned = true;
            _weaponBase.IsPickedUp = true;
            _weapon.transform.parent = _attach;
            _weapon.transform.localPosition = Vector3.zero;
            _weapon.transform.localRotation = Quaternion.identity;
        }

        private void EquipRifleSingle()
        {
            _weapon = Instantiate(Resources.Load("PickupRifleBase", typeof(GameObject)), _attach.position, _attach.rotation) as GameObject;
            _weapon.GetComponent<Rigidbody>().isKinematic = true;
            _weaponBase = _weapon.GetComponent<WeaponBase>();
            _weaponBase.IsEnemyOwned = true;
            _weaponBase.IsPickedUp = true;
            _weapon.transform.parent = _attach;
            _weapon.transform.localPosition = Vector3.zero;
            _weapon.transform.localRotation = Quaternion.identity;
        }

        private void EquipSMGSingle()
        {
            _weapon = Instantiate(Resources.Load("PickupSMGBase", typeof(GameObject)), _attach.position, _attach.rotation) as GameObject;
            _weapon.GetComponent<Rigidbody>().isKinematic = true;
            _weaponBase = _weapon.GetComponent<WeaponBase>();
            _weaponBase.IsEnemyOwned = true;
            _weaponBase.IsPickedUp = true;
            _weapon.transform.parent = _attach;
            _weapon.transform.localPosition = Vector3.zero;
            _weapon.transform.localRotation = Quaternion.identity;
        }

        #endregion
    }
}
