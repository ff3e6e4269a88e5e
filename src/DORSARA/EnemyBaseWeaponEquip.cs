/*
 * Spawns the enemy's weapon at Start from a Resources prefab chosen by the serialized weapon type,
 * parents it to an attach transform, and hands its WeaponBase to the ICanAttack component on the
 * same GameObject. The four Equip methods differ only in the prefab name. Each one makes the
 * rigidbody kinematic, marks the weapon as enemy-owned and picked up, and snaps it onto the attach
 * point. In the editor, OnDrawGizmos draws an icon for the chosen type at the enemy's position.
 */
using System;
using UnityEngine;

namespace DORSARA
{
public class EnemyBaseWeaponEquip : MonoBehaviour
{
    public enum Type
    {
        Pistol,
        Shotgun,
        Rifle,
        SMG,
    }
    
    [SerializeField] public Type _weaponType;
    private GameObject _weapon;
    private WeaponBase _weaponBase;
    [SerializeField] Transform _attach;
    /// <summary>
    /// Overwritten in Start by GetComponent, so the GameObject needs a component implementing
    /// ICanAttack before Start runs.
    /// </summary>
    [SerializeField] private ICanAttack _context;

    void Start()
    {
        _context = GetComponent<ICanAttack>();
        // Must run before the assignment below, because _weaponBase is only set inside the Equip
        // methods.
        CheckWeaponType();
        _context.weapon = _weaponBase;
        
        // Both branches pass true, so every weapon type ends with SetWeaponIdle(true).
        if (_weaponType == Type.Rifle || _weaponType == Type.Shotgun)
        {
            _context.SetWeaponIdle(true);
        }

        else
        {
            _context.SetWeaponIdle(true);
        }
    }

    public void OnDrawGizmos()
    {
        if (_weaponType == Type.SMG)
        {
            Gizmos.DrawIcon(transform.position, "/DORSARA/Gizmo_WeaponSMG",true);
        }
        
        else if (_weaponType == Type.Pistol)
        {
            Gizmos.DrawIcon(transform.position, "/DORSARA/Gizmo_WeaponPistol.png", true);
        }
        
        else if (_weaponType == Type.Rifle)
        {
            Gizmos.DrawIcon(transform.position, "/DORSARA/Gizmo_WeaponRifle.png", true);
        }
        
        else if (_weaponType == Type.Shotgun)
        {
            Gizmos.DrawIcon(transform.position, "/DORSARA/Gizmo_WeaponShotgun.png", true);
        }
    }

    private void Reset()
    {
        // Runs in the editor on Reset. Every weapon type, not only the pistol, attaches to this
        // one transform.
        _attach = transform.FindDeepChild("PistolAttach");
    }

    private void CheckWeaponType()
    {
        // There is no default case, so a value outside the four names equips nothing and leaves
        // _weaponBase null, and Start then assigns that null to the context.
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
        // Kinematic keeps physics from moving the weapon once it is parented. Zeroing the local
        // position and rotation after parenting pins it exactly on the attach point.
        _weapon = Instantiate(Resources.Load("PickupPistolBase", typeof(GameObject)), _attach.position, _attach.rotation) as GameObject;
        _weapon.GetComponent<Rigidbody>().isKinematic = true;	
        _weaponBase = _weapon.GetComponent<WeaponBase>();
        _weaponBase.IsEnemyOwned = true;
        _weaponBase.IsPickedUp = true;
        _weapon.transform.parent = _attach;
        _weapon.transform.localPosition = Vector3.zero;
        _weapon.transform.localRotation = Quaternion.identity;
    }
    
    private void EquipShotgunSingle()
    {
        // Same steps as the pistol, using the shotgun prefab.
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
        // Same steps as the pistol, using the rifle prefab.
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
        // Same steps as the pistol, using the SMG prefab.
        _weapon = Instantiate(Resources.Load("PickupSMGBase", typeof(GameObject)), _attach.position, _attach.rotation) as GameObject;
        _weapon.GetComponent<Rigidbody>().isKinematic = true;	
        _weaponBase = _weapon.GetComponent<WeaponBase>();
        _weaponBase.IsEnemyOwned = true;
        _weaponBase.IsPickedUp = true;
        _weapon.transform.parent = _attach;
        _weapon.transform.localPosition = Vector3.zero;
        _weapon.transform.localRotation = Quaternion.identity;
    }
}
}
