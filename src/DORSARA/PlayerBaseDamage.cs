/*
 * Tracks the player's health and fires the player's died event when damage brings it to zero. It
 * listens to the player's damage event while enabled and gives up the death when the level's
 * enemies are already all gone.
 */
using UnityEngine;

namespace DORSARA
{
    [RequireComponent(typeof(PlayerBase))]
    public class PlayerBaseDamage : MonoBehaviour
    {

        [SerializeField]
        private PlayerBase _playerBase;
        private Vector3 _hitposition;
        /// <summary>
        /// Starts at 1, so the first hit is fatal.
        /// </summary>
        private int _health = 1;

        public int Health

        {
            get
            {
                return _health;
            }

            set
            {
                _health = value;
                // Only exactly 0 triggers; further hits that drive it negative don't raise the
                // event again.
                if (_health == 0)
                {
                    // No death on a non-boss level with no enemies alive, or once the global
                    // all-enemies-dead flag is set.
                    if (GlobalEnemyManager.Instance.IsBossLevel == false && GlobalEnemyManager.Instance.EnemiesAlive < 1)
                        return;
                    if (GlobalGameStatistics.Instance.allEnemiesDead == true)
                            return;

                    _playerBase.Events.EventOnDied(_hitposition);
                }
            }
        }

        /// <summary>
        /// Unity calls Reset in the editor to fill the serialized reference.
        /// </summary>
        private void Reset()
        {
            _playerBase = GetComponent<PlayerBase>();
        }


        private void OnEnable()
        {
            _playerBase.Events.OnTakingDamage += TakingDamge;
            // Clears the global flag so that a newly enabled player can die again.
            GlobalGameStatistics.Instance.allEnemiesDead = false;
        }
        private void TakingDamge(Vector3 pos)
        {
            // Must be set before Health is decremented, because the setter passes _hitposition to
            // the died event.
            _hitposition = pos;
            Health--;
        }
        private void OnDisable()
        {
            _playerBase.Events.OnTakingDamage -= TakingDamge;
        }


    }
}
