using PathologicalGames;
using UnityEngine;

namespace DORSARA
{
    /// <summary>
    /// Hit tests the weapons fire through, and the projectile pools they spawn from.
    /// </summary>
    public static class Utilities
    {
        public static RayWeapon FireWeaponSingle(Vector3 from, Vector3 target, LayerMask layerMask)
        {
            return FireWeaponShotgun(from, target - from, layerMask);
        }

        /// <summary>
        /// A shot that hits nothing ends at from + dir, with no tag or hit object.
        /// </summary>
        public static RayWeapon FireWeaponShotgun(Vector3 from, Vector3 dir, LayerMask layerMask)
        {
            var ray = new RayWeapon();
            ray.heading = dir.normalized;
            ray.hit = from + dir;

            if (Physics.Raycast(from, ray.heading, out ray.rayhit, Mathf.Infinity, layerMask))
            {
                ray.hit = ray.rayhit.point;
                ray.normal = Quaternion.LookRotation(ray.rayhit.normal);
                ray.tag = ray.rayhit.collider.tag;
                ray.hitObject = ray.rayhit.collider.gameObject;
                ray.distance = ray.rayhit.distance;
            }

            return ray;
        }

        /// <summary>
        /// The first weapon with a collider within radius of position.
        /// </summary>
        public static WeaponBase RayForItems(Vector3 position, float radius, LayerMask layerMask)
        {
            foreach (var collider in Physics.OverlapSphere(position, radius, layerMask))
            {
                var weapon = collider.GetComponentInParent<WeaponBase>();
                if (weapon != null)
                    return weapon;
            }

            return null;
        }

        public static void CreateSpawnPool(string poolName)
        {
            PoolManager.Pools.Create(poolName);
        }

        public static void AddPrefabPool(string poolName, Transform prefab, int amount)
        {
            PoolManager.Pools[poolName].CreatePrefabPool(new PrefabPool(prefab) { preloadAmount = amount });
        }
    }
}
