/*
 * Keeps per-scene lists of the enemies, bosses, players and interactions that register with it
 * through the static Instance, which is set in Awake, so registration has to come after that. A
 * registered enemy's death removes it from the alive list. When that list becomes empty,
 * AllEnemiesDead raises the global all-enemies-dead event and notifies the statistics, at most
 * once per manager and never on a boss level. A boss death runs the same emptiness check, but it
 * tests the regular enemy list, not the boss list.
 */
using System.Collections.Generic;
using UnityEngine;
using DORSARA.EnemyUnitBase.Helpers;

namespace DORSARA
{
    public class GlobalEnemyManager : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so with several managers the last one to wake is the one everyone
        /// reaches.
        /// </summary>
        public static GlobalEnemyManager Instance;
        /// <summary>
        /// When true, AllEnemiesDead returns before raising anything, and the level-end screen also
        /// skips its challenge list.
        /// </summary>
        public bool IsBossLevel = false;
        private readonly List<BasicContextProvider> _enemiesTotal = new List<BasicContextProvider>();
        public readonly List<BasicContextProvider> _enemiesAlive = new List<BasicContextProvider>();
        private readonly List<UnitBaseContextProvider> _bossAlive = new List<UnitBaseContextProvider>();
        private readonly List<PlayerBase> _playersAlive = new List<PlayerBase>();
        private readonly List<EnemyInteractionBase> _interactions = new List<EnemyInteractionBase>();

        public GameObject WorldSpaceCanvas { get; set; }

        public int EnemiesAlive
        {
            get { return _enemiesAlive.Count; }
        }

        private Camera _mainCamera;

        public Camera MainCamera
        {
            get { return _mainCamera; }
        }

        public int TotalEnemies
        {
            get { return _enemiesTotal.Count; }
        }

        public PlayerBase PlayerBase
        {
            // Returns the first registered player. The list indexer throws if no player has
            // registered yet.
            get { return _playersAlive[0]; }
        }

        /// <summary>
        /// Latch so the all-dead notifications fire once, even when both an enemy death and a boss
        /// death find the list empty.
        /// </summary>
        private bool AllEnemiesAreDead = false;


        private void Awake()
        {
            Instance = this;
            _mainCamera = Camera.main;
        }

        void Start()
        {
        }

        public void RegisterEnemy(BasicContextProvider enemy)
        {
            _enemiesTotal.Add(enemy);
            _enemiesAlive.Add(enemy);
        }

        public void RegisterBoss(UnitBaseContextProvider boss)
        {
            _bossAlive.Add(boss);
        }

        public void RegisterBossDeath(UnitBaseContextProvider boss)
        {
            _bossAlive.Remove(boss);
            // A boss death with regular enemies still alive does nothing more, and the boss list
            // is never consulted for the all-dead check.
            if (_enemiesAlive.Count != 0) return;
            AllEnemiesDead();
        }

        public void RegisterPlayer(PlayerBase player)
        {
            _playersAlive.Add(player);
        }

        public void RegisterEnemyDeath(BasicContextProvider enemy)
        {
            // Removing an enemy that is not in the list changes nothing, but the emptiness check
            // still runs; the latch in AllEnemiesDead stops a second notification.
            _enemiesAlive.Remove(enemy);
            if (_enemiesAlive.Count != 0) return;
            AllEnemiesDead();
        }
    
        private void AllEnemiesDead()
        {
            if (IsBossLevel) return;
            if (AllEnemiesAreDead) return;
            AllEnemiesAreDead = true;
            GlobalEventsBase.Instance.EventOnAllEnemiesDead();
            GlobalGameStatistics.Instance.OnAllEnemiesKilled();
        }

        public void KillAllEnemies()
        {
            // Walks every enemy ever registered, including dead ones. If Kill leads to
            // RegisterEnemyDeath, only _enemiesAlive changes, so this loop is not disturbed.
            foreach (var enemy in _enemiesTotal)
            {
                enemy.Kill();
            }
        }

        public void RegisterInteraction(EnemyInteractionBase interaction)
        {
            _interactions.Add(interaction);
        }
    }
}
