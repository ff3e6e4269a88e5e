/*
 * Fires the shotgun as a five-pellet horizontal fan of hitscan rays for the player and as five
 * randomly spread projectiles for enemies, and sets clip and ammo from the upgrade locks on first
 * pickup. Each player pellet repeats the rifle's single-shot steps: a destruction sweep, damage,
 * impact effects and tag reactions. An unkillable target, though, ends only that pellet. The
 * missed-bullet statistic is counted once per shot, after the loop, and only when no pellet struck
 * a HitBox.
 */
using BitStrap;
using UnityEngine;
using _DORSARA.PropDetail.Scripts;
using DORSARA;

namespace DORSARA
{
    public class WeaponShotgun : WeaponBase
    {
        public string _enemyDeath;
        public string _enemyHit;

        public override void OnPickupNew()
        {
            base.OnPickupNew();
            // Only the first pickup sets the clip and ammo; repeat pickups return right after
            // base.OnPickupNew.
            if (HasBeenPickedUp)
                return;
            // The ShotgunClipsize lock picks the base or the upgraded clip size. The ShotgunReload
            // lock keeps ammo and clip size at 0; once it is unlocked, both equal the clip.
            _clip = GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[(int)WeaponItemData.Upgrade.ShotgunClipsize] ? WeaponItemData.ClipSize : WeaponItemData.ClipSizeUpgraded;
            _ammo = GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[(int)WeaponItemData.Upgrade.ShotgunReload] ? 0 : _clip;
            _clipSize = GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[(int)WeaponItemData.Upgrade.ShotgunReload] ? 0 : _clip;
            HasBeenPickedUp = true;
        }

        public override void Fire(Vector3 target, Vector3 from)
        {

            base.Fire(target, from);
            // Flattening both points to height 1.4 makes dir horizontal, so the fan spreads only
            // around the vertical axis; this also changes the stored _from field.
            _from.y = 1.4f;
            target.y = 1.4f;
            Vector3 dir = target - _from;
            // Starting 22.5 degrees off and turning 7.5 degrees before each pellet puts the five
            // pellets at -15, -7.5, 0, 7.5 and 15 degrees from the aim line, a 30-degree fan.
            dir = Quaternion.Euler(0, -22.5f, 0) * dir;
            _isRightHand = true;
            _sfxFire.PlaySound(this.transform.position);
            // Set by any pellet that lands on a HitBox, even an unkillable one, so such a shot is
            // not counted as missed.
            bool hit_enemy = false;
            for (int i = 0; i < 5; i++)
            {
                dir = Quaternion.Euler(0, 7.5f, 0) * dir;

                RayWeapon ray = Utilities.FireWeaponShotgun(_from, dir, layerMask);
                _particleWeaponProjectile.FireTracer(ray.hit);
                // The destruction sweep follows this pellet's dir for its impact distance plus 2
                // units.
                RaycastHit[] hits = Physics.RaycastAll(this.transform.position.OnlyXZHeightOne(), dir, Vector3.Distance(this.transform.position, ray.hit) + 2f, layerMaskDestruction);
                _particleWeaponProjectile.FireTracer(ray.hit);
                foreach (RaycastHit hit in hits)
                {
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
                    hit_enemy = true;
                    EnemyHitBoxBroadcast enemyHitBoxBroadcast = ray.hitObject.GetComponent<EnemyHitBoxBroadcast>();
                    if (enemyHitBoxBroadcast != null)
                    {
                        // An unkillable HitBox ends only this pellet; the later pellets still fire.
                        if (!enemyHitBoxBroadcast.CanBeKilled)
                            continue;

                        // Receives this pellet's fan direction, dir, rather than one shared aim
                        // direction.
                        enemyHitBoxBroadcast.DamageShotgunNew(ray.hit, dir);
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
                            // This too ends only this pellet.
                            if (!hasHealth.CanBeKilled())
                                continue;

                            // Each pellet deals damage on its own, so a target struck by three
                            // pellets receives TakeDamage three times.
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

                // Tag reactions also run per pellet: a Destructible object hit by three pellets
                // gets three ApplyDamage(10) calls, 30 in total.
                switch (ray.tag)
                {
                    case "BakedDestruction":
                        ray.hitObject.GetComponent<CaronteFX.CRAnimation>().animate = true;
                        break;
                    case "Explosive":
                        ray.hitObject.GetComponent<DestructionBase>().Destruct();
                        break;
                    case "Dynamics":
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
            // Checked once, after all five pellets: four wall hits plus one HitBox pellet count as
            // no miss.
            if (!hit_enemy)
                GlobalGameStatistics.Instance.Stats.BulletsMissed++;
        }

        public override void FireEnemy(Vector3 target)
        {
            base.FireEnemy(target);
            Vector3 fire_pos = new Vector3(_bulletTransform.position.x, 1.4f, _bulletTransform.position.z);
            for (int i = 0; i < 5; i++)
            {
                // The aim ray toward the same target is recomputed for each pellet, which is then
                // bent by its own random angle.
                RayWeapon ray = Utilities.FireWeaponSingle(fire_pos, target, layerMask);
                // Int Random.Range gives -45 to 44 degrees; summing the heading with its rotated
                // copy halves the turn, so pellets leave up to about 22.5 degrees off the aim
                // line.
                ray.heading += Quaternion.AngleAxis(Random.Range(-45, 45), Vector3.up) * ray.heading;
                var rot = Quaternion.LookRotation(ray.heading);
                // Pellets that fail to spawn are skipped; each one that does spawn is linked to
                // this weapon.
                Transform t = SpawnProjectile(fire_pos, rot);
                if (t != null) t.GetComponent<BulletProjectile>().SetWeapon(this);
            }
        }
    }
}
