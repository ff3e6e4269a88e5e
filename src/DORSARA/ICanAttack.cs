using UnityEngine;

namespace DORSARA
{
    public interface ICanAttack
    {
        Transform targetTransform { get; }
        WeaponBase weapon { get; set; }
        void Attack();
        void SetWeaponIdle(bool set);
        bool CanSeeTarget();
    }
}
