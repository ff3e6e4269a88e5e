/*
 * Fires the rifle as a single hitscan shot for the player and as a spawned projectile for enemies,
 * and sets clip and ammo from the upgrade locks on first pickup. Fire casts one ray to find the
 * impact point. It then sweeps the destruction layers with RaycastAll to break props, and finally
 * applies damage, effects, statistics and tag reactions based on what was hit. FireEnemy only
 * aims, adds a slight random turn and spawns a BulletProjectile linked to this weapon.
 */
using BitStrap;
using UnityEngine;
using _DORSARA.PropDetail.Scripts;
using DORSARA;

namespace DORSARA
{
    public class WeaponRifle : WeaponBase
    {
        /// <summary>
        /// Both sounds are played together at the hit point on every damaging HitBox hit; neither
        /// is chosen over the other.
        /// </summary>
        public string _enemyDeath;
        public string _enemyHit;

        public override void OnPickupNew()
        {
            base.OnPickupNew();
            // base.OnPickupNew runs on every pickup, but the values below are set only on the
            // first one; later pickups return here and keep whatever ammo remains.
            if (HasBeenPickedUp)
                return;
            // When the RifleClipsize upgrade is locked the clip uses the base size, otherwise the
            // upgraded size.
            _clip = GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[(int)WeaponItemData.Upgrade.RifleClipsize] ? WeaponItemData.ClipSize : WeaponItemData.ClipSizeUpgraded;
            // When the RifleReload upgrade is locked the weapon starts with no ammo and a clip size
            // of zero, otherwise both take the clip value.
            _ammo = GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[(int)WeaponItemData.Upgrade.RifleReload] ? 0 : _clip;
            _clipSize = GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[(int)WeaponItemData.Upgrade.RifleReload] ? 0 : _clip;
            HasBeenPickedUp = true;
        }

        public override void Fire(Vector3 target, Vector3 from)
        {
            base.Fire(target, from);
            _isRightHand = true;
            // The hitscan ray starts at the _from field as it stands after base.Fire, not at the
            // from parameter, and is filtered by layerMask.
            RayWeapon ray = Utilities.FireWeaponSingle(_from, target, layerMask);
            _sfxFire.PlaySound(this.transform.position);
            // The sweep runs along transform.forward for the impact distance plus 2 units on
            // layerMaskDestruction, so props just past the hit point also break: an impact 8 units
            // away gives a 10-unit sweep.
            RaycastHit[] hits = Physics.RaycastAll(this.transform.position.OnlyXZHeightOne(), transform.forward, Vector3.Distance(this.transform.position, ray.hit) + 2f, layerMaskDestruction);
            _particleWeaponProjectile.FireTracer(ray.hit);

            foreach (RaycastHit hit in hits)
            {
                // A hit can break things in two ways: a DestructionImpact on the hit transform
                // itself, and a DestructionObjectBase found on that transform or any ancestor.
                DestructionImpact _destructionObject = hit.transform.GetComponent<DestructionImpact>();
                if (_destructionObject)
                    _destructionObject.DestroyObject();

                DestructionObjectBase _otherObjectComponent = hit.transform.GetComponentInParent<DestructionObjectBase>();
                if (_otherObjectComponent)
                    _otherObjectComponent.DestroyGameObjects();
            }

            if (ray.hitObject != null)
                CheckImpacts(ray, _damage);

            if (ray.tag == "HitBox")
            {

                EnemyHitBoxBroadcast enemyHitBoxBroadcast = ray.hitObject.GetComponent<EnemyHitBoxBroadcast>();
                if (enemyHitBoxBroadcast != null)
                {
                    // Returning here leaves Fire entirely, skipping sounds, blood and the tag
                    // switch; the miss counter also stays unchanged, since it lives only in the
                    // non-HitBox branch.
                    if (!enemyHitBoxBroadcast.CanBeKilled)
                        return;

                    enemyHitBoxBroadcast.Damage(ray.hit, ray.heading);
                    _enemyDeath.PlaySound(ray.hit);
                    _enemyHit.PlaySound(ray.hit);
                    EffectPoolManager.Instance.EmittImpacts(ray.hit, ray.normal, EffectPoolManager.EffectPool.Impacts.ImpactBlood);
                    EffectPoolManager.Instance.EmittDecalBlood(ray.hit, this.transform.position);
                }
                else
                {
                    var hasHealth = ray.hitObject.GetComponent<IHasHealth>();
                    if (hasHealth != null)
                    {
                        if (!hasHealth.CanBeKilled())
                            return;

                        hasHealth.TakeDamage();
                        _enemyDeath.PlaySound(ray.hit);
                        _enemyHit.PlaySound(ray.hit);
                        EffectPoolManager.Instance.EmittImpacts(ray.hit, ray.normal, EffectPoolManager.EffectPool.Impacts.ImpactBlood);
                        EffectPoolManager.Instance.EmittDecalBlood(ray.hit, this.transform.position);
                    }
                }
            }
            else
            {
                // Any shot that does not land on a HitBox counts as missed, including shots that
                // hit walls or nothing at all.
                GlobalGameStatistics.Instance.Stats.BulletsMissed++;
                if (ray.hitObject != null)
                {
                    MaterialObjectBase materialObject = ray.hitObject.GetComponent<MaterialObjectBase>();
                    if (materialObject)
                    {
                        EffectPoolManager.Instance.EmittImpactsMaterial(ray.hit, ray.normal,
                            EffectPoolManager.EffectPool.Impacts.ImpactPistol, materialObject.ImpactMaterial);
                        EffectPoolManager.Instance.EmittImpacts(ray.hit, ray.normal, EffectPoolManager.EffectPool.Impacts.ImpactWall);
                    }
                    else
                    {
                        EffectPoolManager.Instance.EmittImpacts(ray.hit, ray.normal, EffectPoolManager.EffectPool.Impacts.ImpactPistol);
                        EffectPoolManager.Instance.EmittImpacts(ray.hit, ray.normal, EffectPoolManager.EffectPool.Impacts.ImpactWall);
                    }
                }
            }

            // Apart from Destructible and ShatterGlass, the cases fetch their component without a
            // null test, so an object with one of those tags must carry the matching component.
            switch (ray.tag)
            {
                case "BakedDestruction":
                    ray.hitObject.GetComponent<CaronteFX.CRAnimation>().animate = true;
                    break;
                case "Explosive":
                    ray.hitObject.GetComponent<DestructionBase>().Destruct();
                    break;
                case "Dynamics":
                    // Force is the ray heading scaled by _force times 10: with _force 3, the
                    // heading is multiplied by 30.
                    ray.hitObject.GetComponent<Rigidbody>().AddForceAtPosition(ray.heading * (_force * 10), ray.hit);
                    break;
                case "Destructible":
                    if (ray.hitObject.GetComponent<DestructionSystem>() != null)
                        ray.hitObject.GetComponent<DestructionSystem>().ApplyDamage(10, ray.hit);

                    if (ray.hitObject.GetComponent<Rigidbody>() != null)
                        ray.hitObject.GetComponent<Rigidbody>().AddForceAtPosition(ray.heading * (_force * 10), ray.hit);
                    break;
                case "ShatterGlass":                 
                        if (ray.hitObject.GetComponent<WindowShatterSingleBase>() != null)
                       ray.hitObject.GetComponent<WindowShatterSingleBase>().Destroy();            
                    break;
                default:
                    break;
            }
        }

        public override void FireEnemy(Vector3 target)
        {
            base.FireEnemy(target);
            Vector3 fire_pos = new Vector3(_bulletTransform.position.x, 1.3f, _bulletTransform.position.z);
            RayWeapon ray = Utilities.FireWeaponSingle(fire_pos, target, layerMask);
            // Int Random.Range excludes its maximum, so the angle is -1 or 0. Adding the rotated
            // copy to the heading yields their bisector, which halves the turn to about -0.5
            // degrees.
            ray.heading += Quaternion.AngleAxis(Random.Range(-1, 1), Vector3.up) * ray.heading;
            var rot = Quaternion.LookRotation(ray.heading);

            // SpawnProjectile may return null; only a returned transform has its BulletProjectile
            // linked to this weapon.
            Transform t = SpawnProjectile(fire_pos, rot);
            if (t != null) t.GetComponent<BulletProjectile>().SetWeapon(this);
        }
    }
}
