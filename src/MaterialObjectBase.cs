/*
 * Marks a surface with an impact material that WeaponPistol reads to pick its impact effect.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine; namespace DORSARA {
public class MaterialObjectBase : MonoBehaviour
{
    [SerializeField] private Material _impactMaterial;
    
    /// <summary>
    /// Inside this class Material names the nested enum, not Unity's Material, so the field holds
    /// an enum value.
    /// </summary>
    public MaterialObjectBase.Material ImpactMaterial { get { return _impactMaterial; } }
    
    public enum Material
    {
        Concrete,
        Wood,
        Rock,
        Stone,
        Metal,
        Electric,
        Paper,
        Glass,
        Sofa,
        Tiles,
        Water,
        Wallpaper,
        Brick
    }
}
}
