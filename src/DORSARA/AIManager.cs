/*
 * Scene-wide registry for the enemy AI. Awake publishes the instance through a static field,
 * creates the room and enemy lists that rooms add themselves to, and resolves the player AI. It
 * also keeps a short history of observed target positions, newest first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DORSARA
{
    public class AIManager : MonoBehaviour
    {
        private AIRoom _roomNeedsBackup;

        [SerializeField]
        private PlayerAI _playerAi;

        private Vector3 _playerLastPosition;

        public static AIManager _aiManager;

        public List<Vector3> _targetObservations = new List<Vector3>();

        private void Reset()
        {
            _playerAi = (PlayerAI)FindObjectOfType(typeof(PlayerAI));
        }

        private void Awake()
        {
            // The last AIManager to wake becomes the one GetAiManager returns, and AIRoom.Start
            // relies on this having run.
            _aiManager = this;
            AIRooms = new List<AIRoom>();
            AIEnemies = new List<BasicContextProvider>();

            if (PlayerAI == null)
            {
                _playerAi = GlobalEnemyManager.Instance.PlayerBase.GetComponent<PlayerAI>();
            }
        }

        public static AIManager GetAiManager()
        {
            return _aiManager;
        }

        public PlayerAI PlayerAI
        {
            get { return _playerAi; }
            set { _playerAi = value; }
        }

        public List<AIRoom> AIRooms { get; set; }
        public List<BasicContextProvider> AIEnemies { get; set; }

        public AIRoom RoomNeedsBackup
        {
            set { _roomNeedsBackup = value; }
        }

        /// <summary>
        /// Caps the history at five: once it holds five, the oldest (last) entry is dropped before
        /// the new one goes in at index 0.
        /// </summary>
        public void AddTargetObservation(Vector3 pos)
        {
            if (_targetObservations.Count > 4)
            {
                _targetObservations.RemoveAt(_targetObservations.Count - 1);
            }

            _targetObservations.Insert(0, pos);
        }

        public Vector3 PlayerLastPosition
        {
            // Throws if no observation has been added yet.
            get { return _targetObservations[0]; }
            set { AddTargetObservation(value); }
        }
    }
}
