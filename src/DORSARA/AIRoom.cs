/*
 * A room volume that groups the enemies registered in it so they can be alerted together. Awake
 * creates the enemy list, Start adds the room to the AIManager's room list, and enemies join or
 * leave through RegisterEnemy and RemoveEnemyFromRoom. AlertAllInRoom marks the room as in action,
 * alerts its own enemies, then alerts the enemies of each listed neighbour. A neighbour's
 * AlertNearbyRoom does not pass the alert on, so an alert spreads only one room deep.
 */
#region

using System.Collections.Generic;
using UnityEngine;

#endregion

namespace DORSARA
{
    public class AIRoom : MonoBehaviour
    {
        #region Fields

		public AIManager AiManager;

        [SerializeField]
        private bool _doNeedBackup;

        [SerializeField]
        private AIRoom[] _nearbyRooms;

        [SerializeField]
        private bool _isCurrenltyInAction;

        public LayerMask characterLayers;

		#endregion

		#region Unity_Methods

		private void Reset()
        {
            AiManager = (AIManager)FindObjectOfType(typeof(AIManager));
        }

        private void Start()
        {
	        // The editor-assigned field wins; otherwise the static instance is used, which exists
	        // only once the AIManager's Awake has run.
	        if(AiManager == null)
	        {
		        AiManager = AIManager.GetAiManager();
	        }

			if (AiManager != null)
			{
				AiManager.AIRooms.Add(this);
			}
        }

        private void Awake()
        {
            // Created in Awake rather than Start so that registrations arriving in other objects'
            // Start calls find the list ready.
            EnemiesInsideRoom = new List<BasicContextProvider>();
        }

        private void DrawGizmo(bool selected)
        {
            Color gizmoColor = new Color(0f, 0.7f, 0f, 0.1f);

            gizmoColor.a = selected ? 0.3f : 0.1f;
            Gizmos.color = gizmoColor;
            // Drawing a unit cube in local space shows the room at its transform's position,
            // rotation and scale.
            Gizmos.matrix = transform.localToWorldMatrix;

            Gizmos.DrawCube(Vector3.zero, Vector3.one);

            gizmoColor.a = selected ? 0.5f : 0.2f;
            Gizmos.color = gizmoColor;
            Gizmos.DrawWireCube(Vector3.zero, Vector3.one);
        }

        public void OnDrawGizmos()
        {
            DrawGizmo(false);
        }

        public void OnDrawGizmosSelected()
        {
            DrawGizmo(true);
        }

        #endregion

        #region Properties

        public bool DoNeedBackup
        {
            get { return _doNeedBackup; }
            set { _doNeedBackup = value; }
        }

        public bool IsCurrenltyInAction
        {
            get { return _isCurrenltyInAction; }
            set { _isCurrenltyInAction = value; }
        }

        #endregion

        #region Public_Methods

        public void AlertAllInRoom()
        {
            _isCurrenltyInAction = true;
            foreach (BasicContextProvider enemy in EnemiesInsideRoom)
            {
                enemy.SetAlert();
            }

            if (_nearbyRooms.Length == 0)
                return;

            foreach (AIRoom nearbyRoom in _nearbyRooms)
            {
                // A room listed as its own neighbour is skipped, because its enemies were just
                // alerted above.
                if (nearbyRoom != this)
                {
                    nearbyRoom.AlertNearbyRoom();
                }
            }
        }

        public void AlertNearbyRoom()
        {
            foreach (BasicContextProvider enemy in EnemiesInsideRoom)
            {
                enemy.SetAlert();
            }
        }

        public List<BasicContextProvider> EnemiesInsideRoom { get; set; }

        public void RegisterEnemy(BasicContextProvider enemy)
        {
            // Duplicate registrations are ignored, so an enemy is alerted once per call.
            if (!EnemiesInsideRoom.Contains(enemy))
            {
                EnemiesInsideRoom.Add(enemy);
            }
        }

        public void RemoveEnemyFromRoom(BasicContextProvider enemy)
        {
            if (EnemiesInsideRoom.Contains(enemy))
            {
                EnemiesInsideRoom.Remove(enemy);
            }
        }

        #endregion
    }
}
