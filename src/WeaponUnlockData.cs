/*
 * Asset listing the weapon data assets that can be unlocked.
 */
using UnityEngine;

[CreateAssetMenu()]
public class WeaponUnlockData : ScriptableObject
{
    public WeaponItemData[] WeaponsToUnlock;
}
