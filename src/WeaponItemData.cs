/*
 * Asset holding one weapon's display data, unlock price, behaviour flags, base and upgraded stats,
 * and animation, sound and effect references, plus enums for weapon kind and upgrade slots.
 */
using UnityEngine;

[CreateAssetMenu()]
[System.Serializable]
public class WeaponItemData : ScriptableObject
{
    [Header("Settings")]
    public string ItemName;
    public string Description;
    public Sprite UiDisplay;
    public Sprite HighDisplay;
    public GameObject PrefabObject;

    [Header("Unlocking")]
    public int UnlockScore;
    public int UnlockCost;

    [Header("Properties")]
    public Type WeaponType;
    public bool IsAutomatic;
    public bool IsTwoHanded;
    public bool IsDual;
    public bool IsEjectClip;
    public float Force;
    public float Damage;
    public float Recoil;

    [Header("Stats")]
    public int Ammo;
    public int AmmoUpgraded;
    public float ReloadSpeed;
    public float ReloadSpeedUpgraded;
    public float MovementSpeed;
    public float MovementSpeedUpgraded;
    public int ClipSize;
    public int ClipSizeUpgraded;
    public float FireRate;
    public float FireRateUpgraded;

    [Header("References")]
    public Rigidbody ClipPrefab;

    [Header("Animation")]
    public string AnimationEquip;
    public string AnimationFire;
    public string AnimationReload;
    public string AnimationPickup;
    public string AnimationDrop;

    [Header("Animation Dual")]
    public string AnimationEquipDual;
    public string AnimationFireDual;
    public string AnimationReloadDual;
    public string AnimationPickupDual;
    public string AnimationDropDual;

    [Header("Sound")]
    public string SoundFire;
    public string SoundImpact;
    public string SoundReload;
    public string SoundEmpty;
    public string SoundEqiup;
    public string SoundPickup;
    public string SoundDrop;

    [Header("VFX")]
    public Transform[] FXFire;

    public Transform[] FXImpact;
    public Transform[] FXImpactWall;
    public Transform[] FXImpactBlood;

    /// <summary>
    /// Unity stores enum fields by their number, so reordering or inserting members changes what
    /// saved assets mean.
    /// </summary>
    public enum Type
    {
        Pistol,
        Shotgun,
        Rifle,
        SMG,
    }

    /// <summary>
    /// Indexes into PlayerData.WeaponObjectIsLocked, after the four weapons at 0 to 3: four
    /// upgrades per weapon, pistol from 4, shotgun from 8, SMG from 12 and rifle from 16.
    /// </summary>
    public enum Upgrade
    {
        /// <summary>
        /// The blocks follow Pistol, Shotgun, SMG, Rifle rather than the order of Type, and the
        /// stat order differs inside each block, so name each value instead of computing it; for
        /// example, 4 + 4 × (int)Type.Rifle gives 12, which is SMGFirerate.
        /// </summary>
        PistolClipsize = 4,
        PistolFirerate = 5,
        PistolReloadSpeed = 6,
        PistolMovementSpeed = 7,
        ShotgunClipsize = 8,
        ShotgunMovementspeed = 9,
        ShotgunFirerate = 10,
        ShotgunReload = 11,
        SMGFirerate = 12,
        SMGClipSize = 13,
        SMGMovementSpeed = 14,
        SMGReload = 15,
        RifleFirerate = 16,
        RifleClipsize = 17,
        RifleMovementSpeed = 18,
        RifleReload = 19
    }
}
