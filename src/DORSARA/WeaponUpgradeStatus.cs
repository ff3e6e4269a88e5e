using System;

namespace DORSARA
{
    /// <summary>
    /// Saved with PlayerData by BinaryFormatter, one per weapon type.
    /// </summary>
    [Serializable]
    public class WeaponUpgradeStatus
    {
    }
}
