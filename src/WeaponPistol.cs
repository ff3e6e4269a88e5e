/*
 * Pistol and SMG weapon that resolves a player shot with a single ray plus a second pass for
 * props, and fires pooled projectiles for enemies. On first pickup it sets clip, reserve and the
 * unlimited-ammo flag from the player's unlocked mods. Fire calls the base muzzle step, then
 * handles the hit by kind. Enemy hit boxes or IHasHealth objects take damage with blood effects.
 * Other surfaces count a missed shot and get a material impact. The hit's tag then picks any extra
 * destruction or physics reaction.
 */
using System.Collections; using System.Collections.Generic; using CaronteFX; using Rewired; using UnityEngine; using PathologicalGames; using Object = UnityEngine.Object; namespace DORSARA {
public class WeaponPistol : WeaponBase
{
    public string _enemyDeath;
    public string _enemyHit;

    /// <summary>
    /// Base pickup work runs every time, but the ammo setup below runs only on the first pickup. A
    /// weapon that is dropped and taken again keeps its remaining rounds.
    /// </summary>
    public override void OnPickupNew()
    {
        base.OnPickupNew();
        if (HasBeenPickedUp) return;

        if (this.WeaponItemData.WeaponType == WeaponItemData.Type.Pistol)
        {

            // A false entry in WeaponObjectIsLocked means that mod is unlocked. An unlocked sights
            // mod gives the upgraded clip size.
            _clip = !GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[(int)Mods.Sights]
                ? WeaponItemData.ClipSizeUpgraded
                : WeaponItemData.ClipSize;

            // Unlocked infinite ammo makes Reload refill without a reserve; otherwise the reserve
            // starts at 0.
            if (!GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[(int) Mods.InfinteAmmo])
            {
                hasUnlimitedAmmo = true;
            }
            else
            {
                _ammo = 0;
            }

            // Clip size becomes the starting clip when infinite ammo is unlocked, and 0 when it is
            // locked.
            _clipSize = GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[(int)Mods.InfinteAmmo]
                ? 0
                : _clip;

        }
        else if (this.WeaponItemData.WeaponType == WeaponItemData.Type.SMG)
        {

            _clip = !GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[(int)Mods.SightsSMG]
                ? WeaponItemData.ClipSizeUpgraded
                : WeaponItemData.ClipSize;

            // For the SMG, reserve and clip size both equal the starting clip when its
            // infinite-ammo mod is unlocked, and 0 otherwise. hasUnlimitedAmmo is left unchanged.
            _ammo = !GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[(int)Mods.InfinteAmmoSMG]
                ? _clip
                : 0;

            _clipSize = !GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[(int)Mods.InfinteAmmoSMG] 
                ? _clip 
                : 0;
        }
        
        HasBeenPickedUp = true;
    }

    #region -> Weapon
    public override void Fire(Vector3 target, Vector3 from)
    {
        base.Fire(target, from);

        _isRightHand = true;

        // The ray starts at the origin stored by base.Fire and is limited to layerMask.
        RayWeapon hit = Utilities.FireWeaponSingle(_from, target, layerMask);

        //Sound
        if (this.WeaponItemData.IsAutomatic)
        {
            // Automatic weapons use the AudioSource on this object, which must exist. Others play
            // a positioned one-shot sound.
            GetComponent<AudioSource>().Play();
        }
        else
        {
            SoundManagerExtensionMethods.PlaySound(_sfxFire, transform.position);
        }

        // Separate pass for props on layerMaskDestruction, along the weapon's forward axis and 2
        // units past the hit point, so props just behind the hit also break.
        RaycastHit[] hits = Physics.RaycastAll(transform.position.OnlyXZHeightOne(), transform.forward, Vector3.Distance(transform.position, hit.hit) + 2.0f, layerMaskDestruction);

        // The tracer is drawn to the hit point whatever was hit.
        _particleWeaponProjectile.FireTracer(hit.hit);

        for (int i = 0; i < hits.Length; i++)
        {
            RaycastHit h = hits[i];

            DestructionImpact destruction = h.transform.GetComponent<DestructionImpact>();
            if (destruction) destruction.DestroyObject();

            DestructionObjectBase destructionObjectBase = h.transform.GetComponentInParent<DestructionObjectBase>();
            if (destructionObjectBase) destructionObjectBase.DestroyGameObjects();
        }

        if (hit.hitObject != null)
        {
            // Doors take damage even when the same hit also counts for an enemy or another target.
            CheckImpacts(hit, _damage);
        }

        // Only hits tagged HitBox count as hits. Every other result adds one to BulletsMissed,
        // which DoorOpponent takes back when a shot through a door kills an enemy.
        if (hit.tag == "HitBox")
        {
            var hitMark = hit.hitObject.GetComponent<EnemyHitBoxBroadcast>();
            if (hitMark != null)
            {
                // A target that can't be killed ends the method early, so no effects play. The
                // HitBox tag matches no case in the switch below.
                if (hitMark.CanBeKilled == false) return;
                hitMark.Damage(hit.hit, hit.heading);

                SoundManagerExtensionMethods.PlaySound(_enemyDeath, hit.hit);
                SoundManagerExtensionMethods.PlaySound(_enemyHit, hit.hit);

                EffectPoolManager.Instance.EmittImpacts(hit.hit, hit.normal,
                    EffectPoolManager.EffectPool.Impacts.ImpactBlood);
                EffectPoolManager.Instance.EmittDecalBlood(hit.hit, transform.position);
            }
            else
            {
                // Hit boxes without EnemyHitBoxBroadcast fall back to a component implementing
                // IHasHealth, with the same sounds and blood.
                var iHasHealth = hit.hitObject.GetComponent<IHasHealth>();
                if (iHasHealth != null)
                {
                    if (!iHasHealth.CanBeKilled()) return;
                    iHasHealth.TakeDamage();

                    SoundManagerExtensionMethods.PlaySound(_enemyDeath, hit.hit);
                    SoundManagerExtensionMethods.PlaySound(_enemyHit, hit.hit);

                    EffectPoolManager.Instance.EmittImpacts(hit.hit, hit.normal,
                        EffectPoolManager.EffectPool.Impacts.ImpactBlood);
                    EffectPoolManager.Instance.EmittDecalBlood(hit.hit, transform.position);
                }
            }
        }
        else
        {
            GlobalGameStatistics.Instance.Stats.BulletsMissed++;
            if (hit.hitObject != null)
            {
                // With a MaterialObjectBase, the pistol impact is picked by surface material;
                // without one, the generic pistol impact plays. Both cases add the wall impact.
                var materialObject = hit.hitObject.GetComponent<MaterialObjectBase>();
                if (materialObject)
                {
                    EffectPoolManager.Instance.EmittImpactsMaterial(hit.hit, hit.normal,
                        EffectPoolManager.EffectPool.Impacts.ImpactPistol, materialObject.ImpactMaterial);
                    EffectPoolManager.Instance.EmittImpacts(hit.hit, hit.normal,
                        EffectPoolManager.EffectPool.Impacts.ImpactWall);
                }
                else
                {
                    EffectPoolManager.Instance.EmittImpacts(hit.hit, hit.normal, EffectPoolManager.EffectPool.Impacts.ImpactPistol);
                    EffectPoolManager.Instance.EmittImpacts(hit.hit, hit.normal, EffectPoolManager.EffectPool.Impacts.ImpactWall);
                }
            }
        }

        // Tag-driven reactions. Each tag expects its component on the hit object itself, except
        // Destructible, which checks for its components first.
        switch (hit.tag)
        {
            case "BakedDestruction":
                hit.hitObject.GetComponent<CRAnimation>().animate = true;
                break;

            case "Explosive":
                hit.hitObject.GetComponent<DestructionBase>().Destruct();
                break;

            case "Dynamics":
                // Dynamics and Destructible hits push with ten times _force along the shot
                // heading, at the hit point.
                hit.hitObject.GetComponent<Rigidbody>().AddForceAtPosition(hit.heading * (_force * 10), hit.hit);
                break;

            case "Destructible":
                if (hit.hitObject.GetComponent<DestructionSystem>() != null)
                {
                    hit.hitObject.GetComponent<DestructionSystem>()
                        .ApplyDamage(10, hit.hit); //Dirty Fast Destruction
                }

                if (hit.hitObject.GetComponent<Rigidbody>() != null)
                {
                    hit.hitObject.GetComponent<Rigidbody>().AddForceAtPosition(hit.heading * (_force * 10), hit.hit);
                }

                break;
            case "ShatterGlass":
                if (hit.hitObject.GetComponent<_DORSARA.PropDetail.Scripts.WindowShatterSingleBase>() != null)
                {
                    hit.hitObject.GetComponent<_DORSARA.PropDetail.Scripts.WindowShatterSingleBase>().Destroy();
                }

                break;
        }
    }

    public override void FireEnemy(Vector3 target)
    {
        base.FireEnemy(target);
        // Enemy shots start at the bullet transform's X and Z but a fixed world height of 1.3.
        var _bulletStartPos = new Vector3(_bulletTransform.position.x, 1.3f, _bulletTransform.position.z);
        RayWeapon hit = Utilities.FireWeaponSingle(_bulletStartPos, target, layerMask);

        // Spread adds a copy of the heading rotated about the up axis by an integer angle from -4
        // to 3 degrees. The sum points halfway between, so a 2-degree copy turns the shot about 1
        // degree. LookRotation ignores the doubled length.
        hit.heading += UnityEngine.Quaternion.AngleAxis(Random.Range(-4, 4), UnityEngine.Vector3.up) * hit.heading;
        var _bulletRotation = Quaternion.LookRotation(hit.heading);


        // Drawn from this weapon's pool. SetWeapon gives the projectile a reference to this
        // weapon.
        Transform bulletProjectile = SpawnProjectile(_bulletStartPos, _bulletRotation);
        if (bulletProjectile != null)
        {
            bulletProjectile.GetComponent<BulletProjectile>().SetWeapon(this);
        }
    }
    #endregion

    /// <summary>
    /// Leads a moving target: flight time is distance over shotSpeed, and the target is shifted by
    /// velocity times that time. Example: distance 20 and shotSpeed 40 give t 0.5, so velocity
    /// (4,0,0) aims 2 units ahead. It returns a direction from the weapon, not a point; shotSpeed 0
    /// gives an infinite time.
    /// </summary>
    private Vector3 PredictionAim(Vector3 target, float shotSpeed, Vector3 velocity)
    {
        float distance = (target - transform.position).magnitude;
        float t = distance / shotSpeed;
        Vector3 shootPoint = target + velocity * t;
        return shootPoint - transform.position;
    }
}
}
