namespace DORSARA
{
    /// <summary>
    /// Indexes into PlayerData.WeaponObjectIsLocked for the mods the pistol and SMG read. Each is
    /// one of the WeaponItemData.Upgrade entries.
    /// </summary>
    public enum Mods
    {
        Sights = (int)WeaponItemData.Upgrade.PistolClipsize,
        InfinteAmmo = (int)WeaponItemData.Upgrade.PistolReloadSpeed,
        SightsSMG = (int)WeaponItemData.Upgrade.SMGClipSize,
        InfinteAmmoSMG = (int)WeaponItemData.Upgrade.SMGReload
    }
}
