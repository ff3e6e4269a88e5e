/*
 * Holds serialized weapon item data for a selection screen. Start and WeaponSelectionUIBase are
 * empty, so nothing runs yet.
 */
using System.Collections; using System.Collections.Generic; using System.Runtime.Serialization.Formatters; using UnityEngine; namespace DORSARA {
public class SetupSelectionScreen : MonoBehaviour
{
    [SerializeField] private WeaponItemData[] _weaponItem;

    private WeaponSelectionUIBase _weaponSelectionUi;
    
    private void Start()
    {
    }
}

public class WeaponSelectionUIBase
{
}
}
