using System; using System.Collections; using System.Collections.Generic; using EZCameraShake; using Rewired; using UnityEngine; using Random = UnityEngine.Random; namespace DORSARA {
public class DoorOpponent : MonoBehaviour {
    private DoorBehavior _doorBehavior;

    [SerializeField] private LayerMask _itemLayer;

    private void RayForEnemies()
    {

    }

    private void Start()
    {
        _doorBehavior = GetComponent<DoorBehavior>();
    }

    /// <summary>
    /// Killing through the door only affects enemies overlapping a 1.5 unit sphere around this door
    /// on _itemLayer. Trigger colliders are included.
    /// </summary>
    public void KillEnemiesClose(RayWeapon hit)
    {
        RayForItems(hit);
    }

    private void RayForItems(RayWeapon bullethit)
    {
        // The buffer holds three colliders, so at most three are examined. Unfilled slots stay
        // null, which is why each entry is null-checked.
        Collider[] hitColliders = new Collider[3];
        Physics.OverlapSphereNonAlloc(transform.position, 1.5f, hitColliders, _itemLayer,QueryTriggerInteraction.Collide);
        bool hitEnemy = false;

        for (int i = 0; i < hitColliders.Length; i++)
        {
            var collider = hitColliders[i];
            if (collider != null)
            {
                var hitMark = collider.GetComponent<EnemyHitBoxBroadcast>();
                if (hitMark != null)
                {
                    // An enemy that cannot be killed, or is already dead, is passed over; the
                    // remaining colliders are still checked.
                    if (hitMark.CanBeKilled == false) continue;
                    if (hitMark.IsAlive == false) continue;
                    
                    hitMark.Damage(bullethit.hit, bullethit.heading);
                    EffectPoolManager.Instance.EmittDecalBlood(hitMark.transform.position.OnlyXZHeight(), GlobalEnemyManager.Instance.PlayerBase.PlayerTransform.position.OnlyXZHeight());

                    // Setting Health to zero on a hit marks the door as broken by this shot.
                    GetComponent<DoorBehavior>().Health = 0;
                    hitEnemy = true;
                }
            }
        }
        // The pistol counts a shot as missed when it does not hit a "HitBox". This decrement
        // cancels that count once per shot, because the shot did hit an enemy through the door.
        if (hitEnemy) GlobalGameStatistics.Instance.Stats.BulletsMissed--;
    }
}
}
