/*
 * Sits on an enemy's hit box and turns hits into damage on the parent enemy. Each hit box keeps
 * its own health: 1, or 2 when the enemy has HasBulletWast set. Damage and DamageShotgunNew
 * decrement it, making the enemy dodge while health remains, and at zero they mark the enemy dead
 * and store the death direction. DamageShotgun kills at once, and the shotgun and punch variants
 * also launch the hit box's rigidbody.
 */
#region

using UnityEngine;

#endregion

namespace DORSARA
{
    public class EnemyHitBoxBroadcast : MonoBehaviour
    {
        #region Fields

        public BasicContextProvider Enemy;

        public Rigidbody RigidBody;

        private float force;

        private int health = 1;

        #endregion

        #region Unity_Methods

        private void Reset()
        {
            Enemy = GetComponentInParent<BasicContextProvider>();
            RigidBody = GetComponent<Rigidbody>();
        }

        private void Start()
        {
            force = 50f;

            // Example with HasBulletWast set: the first Damage call takes health from 2 to 1 and
            // dodges, and the second takes it to 0 and kills.
            if (Enemy.HasBulletWast)
            {
                health = 2;
            }
        }

        #endregion

        #region Properties

        public bool IsAlive
        {
            get { return Enemy.isAlive; }
        }

        public bool CanBeKilled
        {
            get
            {
                // Dodge
                if (Enemy.EnemyState == BasicContextProvider.State.Dodge || !Enemy.isVisibleBig)
                {
                    return false;
                }

                return true;
            }
        }

        #endregion

        #region Public_Methods

        public void Damage(Vector3 pos, Vector3 direction)
        {
            // Hits on an already dead enemy change nothing, so a body is not killed twice or made
            // to dodge.
            if (!Enemy.isAlive)
            {
                return;
            }

            health--;

            if (health != 0)
            {
                Enemy.Dodge();
                return;
            }

            // Kill enemy
            Enemy.isAlive = false;
            pos.y = 1f;
            Enemy.deathDirection = direction;
        }

        public void DamageShotgun(Vector3 pos, Vector3 direction, Vector3 start)
        {
            if (!Enemy.isAlive)
            {
                return;
            }

            // Kill enemy
            Enemy.isAlive = false;
            // Kills outright whatever health remains. With force 50 the impulse is 50 × 4 × 0.02 =
            // 4, divided by the time scale so it grows in slow motion: at time scale 0.5 it
            // becomes 8. The blast centre sits 40% of the way from the hit box toward the shot's
            // start, with radius 10.
            RigidBody.AddExplosionForce(force * 4f * 0.02f * (1f / Time.timeScale), Vector3.Lerp(transform.position, start, 0.4f), 10f, 0.05f, ForceMode.Impulse);
        }

        public void DamageShotgunNew(Vector3 pos, Vector3 direction)
        {
            if (!Enemy.isAlive)
            {
                return;
            }

            health--;

            if (health != 0)
            {
                Enemy.Dodge();
                return;
            }

            // Kill enemy
            Enemy.isAlive = false;
            // Each axis of the normalised hit direction is jittered by up to ±0.1 before scaling
            // by force 50, so the body flies roughly along the shot at about 50 units per second.
            RigidBody.velocity = new Vector3(direction.normalized.x + Random.Range(-0.1f, 0.1f), direction.normalized.y + Random.Range(-0.1f, 0.1f), direction.normalized.z + Random.Range(-0.1f, 0.1f)) * force;
            Enemy.deathDirection = direction;
        }

        public void DamagePunch(Vector3 pos, Vector3 direction)
        {
            if (!Enemy.isAlive)
            {
                return;
            }

            health--;

            if (health != 0)
            {
                // Unlike Damage, a punch that leaves health remaining does not make the enemy
                // dodge.
                return;
            }

            // Kill enemy
            Enemy.isAlive = false;
            RigidBody.velocity = new Vector3(direction.normalized.x + Random.Range(-0.1f, 0.1f), direction.normalized.y + Random.Range(-0.1f, 0.1f), direction.normalized.z + Random.Range(-0.1f, 0.1f)) * force;
            Enemy.deathDirection = direction;
        }

        #endregion
    }
}
