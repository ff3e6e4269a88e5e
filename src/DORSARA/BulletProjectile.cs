/*
 * Moves a pooled bullet forward each frame and finds hits by raycasting along the distance it just
 * covered, so a fast bullet still hits colliders it crossed between frames. On a hit, the bullet
 * snaps to the hit point and DoDeSpawn picks a reaction by tag, returning the bullet to the pool
 * named BulletProjectile plus the firing weapon's UID. SetWeapon must run before the first hit.
 * OnSpawned must run on each reuse so the ray does not start from where the bullet's last life
 * ended.
 */
using PathologicalGames;
using UnityEngine;


namespace DORSARA
{
    public class BulletProjectile : MonoBehaviour
    {
        /// <summary>
        /// Set once in Start from the difficulty; Start does not run again when the pool reuses the
        /// object.
        /// </summary>
        private float speed;

        public LayerMask layerMask;

        [SerializeField]
        private float _velocity;

        private float _tmpVelocity;

        public Vector3 startPosition;

        private Vector3 previousPosition;

        Vector3 movementThisStep;

        private WeaponBase _weapon;

        // Use this for initialization
        void Start()
        {
            previousPosition = transform.position;

            float diff = 1;

            if (GlobalGameStatistics.Instance.GetDiffuculty() == 1)
            {
                diff = 0.5f;
            }
            else if (GlobalGameStatistics.Instance.GetDiffuculty() == 3)
            {
                diff = 1.8f;
            }

            // diff is 0.5 on difficulty 1, 1.8 on difficulty 3 and 1 otherwise. Example: a
            // SETTINGDifficulty of 2 gives 1 on difficulty 1, 2 on difficulty 2, and 3.6 clamped
            // to 3 on difficulty 3.
            speed = Mathf.Clamp(GlobalGameStatistics.Instance._playerData.SETTINGDifficulty *diff, 0.75f, 3f);
        }

        public void OnSpawned()
        {
            previousPosition = transform.position;

            // Passed to players as the damage source, so they get the spawn point rather than the
            // hit point.
            startPosition = transform.position;
        }


        void Update()
        {
            // Moves along local z by (_velocity * speed + 10 * timeScale) per second. Example:
            // _velocity 20, speed 1 and timeScale 1 give 30 units per second, about 0.5 per frame
            // at 60 fps.
            transform.Translate(new Vector3(0, 0, _velocity * speed + Time.timeScale * 10) * Time.deltaTime);

            movementThisStep = transform.position - previousPosition;
            float movementSqrMagnitude = movementThisStep.sqrMagnitude;
            float movementMagnitude = Mathf.Sqrt(movementSqrMagnitude);

            RaycastHit hitInfo;

            // The ray covers only this frame's segment, from the old position to the new one, and
            // layerMask limits which layers it can hit.
            if (Physics.Raycast(previousPosition, movementThisStep, out hitInfo, movementMagnitude, layerMask.value))
            {
                transform.position = hitInfo.point;
                DoDeSpawn(hitInfo.collider);
            }

            // Updated after the hit check so the next segment starts where this one ended.
            previousPosition = transform.position;
        }


        /// <summary>
        /// Must be called before any hit, because every despawn path reads _weapon.UID to find the
        /// pool.
        /// </summary>
        public void SetWeapon(WeaponBase weapon)
        {
            _weapon = weapon;
        }

        public Vector3 VectorForward { get; set;}

        public float Speed { get; set;}

        void DoDeSpawn(Collider collider)
        {
            if (collider.transform.CompareTag("Player"))
            {
                // With god mode on, bullets ignore players and keep flying, since this returns
                // before any despawn.
                if (GlobalGameStatistics.Instance._playerData.DEBUG_Godmode)
                    return;


                PlayerBase _player = collider.gameObject.GetComponent<PlayerBase>();

                Rigidbody _rigidBody = collider.gameObject.GetComponent<Rigidbody>();

                // GetComponentInParent checks the collider's own object first, so when _player
                // exists this is the same component.
                PlayerBase _playerParent = collider.gameObject.GetComponentInParent<PlayerBase>();


                if (_player != null)
                {


                    // Hits on players that are not Alive return without despawning.
                    if (_playerParent.PlayerState != PlayerBase.State.Alive)
                        return;


                    PoolManager.Pools["BulletProjectile" + _weapon.UID].Despawn(transform);


                    // Two wall impacts: one faces the bullet's direction and one is turned 180
                    // degrees about y.
                    EffectPoolManager.Instance.EmittImpacts(transform.position, transform.rotation * Quaternion.Euler(0, 0, 0), EffectPoolManager.EffectPool.Impacts.ImpactWall);
                    EffectPoolManager.Instance.EmittImpacts(transform.position, transform.rotation * Quaternion.Euler(0, 180, 0), EffectPoolManager.EffectPool.Impacts.ImpactWall);


                    _player.Events.EventOnTakingDamage(startPosition);
                }
                else
               if (_playerParent != null)
                {

                    if (_playerParent.PlayerState != PlayerBase.State.Alive)
                        return;

                    PoolManager.Pools["BulletProjectile" + _weapon.UID].Despawn(transform);

                    _playerParent.Events.EventOnTakingDamage(startPosition);
                }
                else
                if (_rigidBody != null)
                {

                    if (GlobalEnemyManager.Instance.PlayerBase.PlayerState != PlayerBase.State.Dead)
                        return;


                    PoolManager.Pools["BulletProjectile" + _weapon.UID].Despawn(transform);


                    EffectPoolManager.Instance.EmittImpacts(transform.position, transform.rotation * Quaternion.Euler(0, 0, 0), EffectPoolManager.EffectPool.Impacts.ImpactWall);
                    EffectPoolManager.Instance.EmittImpacts(transform.position, transform.rotation * Quaternion.Euler(0, 180, 0), EffectPoolManager.EffectPool.Impacts.ImpactWall);
                }



            }
            else if (collider.transform.CompareTag("Destructible"))
            {
                DestructionSystem _destruct = collider.gameObject.GetComponent<DestructionSystem>();

                if (_destruct == null)
                    return;

                _destruct.ApplyDamage(10, Vector3.zero);


                PoolManager.Pools["BulletProjectile" + _weapon.UID].Despawn(transform);

            }
            else if (collider.transform.CompareTag("ShatterGlass"))
            {
                _DORSARA.PropDetail.Scripts.WindowShatterSingleBase _crashGlass =

                    collider.gameObject.GetComponent<_DORSARA.PropDetail.Scripts.WindowShatterSingleBase>();


                if (_crashGlass == null)
                    return;

                _crashGlass.Destroy();

                PoolManager.Pools["BulletProjectile" + _weapon.UID].Despawn(transform);

            }

            else if (!collider.transform.CompareTag("Weapons"))
            {
                EffectPoolManager.Instance.EmittImpacts(transform.position, transform.rotation * Quaternion.Euler(0, 180, 0), EffectPoolManager.EffectPool.Impacts.ImpactPistol);
                EffectPoolManager.Instance.EmittImpacts(transform.position, transform.rotation * Quaternion.Euler(0, 180, 0), EffectPoolManager.EffectPool.Impacts.ImpactWall);



                PoolManager.Pools["BulletProjectile" + _weapon.UID].Despawn(transform);
            }


        }
    }
}
