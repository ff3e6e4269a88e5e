/*
 * Per-enemy context handed to Apex AI actions, which cast it back to read the player, the enemy,
 * the manager, the candidate position lists and the enemy's current room.
 */
#region

using System.Collections.Generic;
using Apex.AI;
using UnityEngine;

#endregion

namespace DORSARA
{
	public class BasicContext : IAIContext
	{
		private AIRoom _aiRoom;

		public BasicContext(PlayerAI player, BasicContextProvider enemy, AIManager manager)
		{
			PlayerAI = player;
			Enemy = enemy;
			AiManager = manager;
			SampledPositions = new List<Vector3>();
			SampledEvadePositions = new List<Vector3>();
		}

		public PlayerAI PlayerAI { get; private set; }
		public BasicContextProvider Enemy { get; private set; }
		public AIManager AiManager { get; private set; }
		public List<Vector3> SampledPositions { get; set; }
		public List<Vector3> SampledEvadePositions { get; set; }

		public AIRoom AiRoom
		{
			get { return _aiRoom; }
			set
			{
				// Null and the current room are ignored, so once a room is set it can be replaced
				// but never cleared.
				if (value != null && value != _aiRoom)
				{
					_aiRoom = value;
				}
			}
		}

		public Bounds RoomBounds
		{
			// Requires a BoxCollider on the room object.
			get { return _aiRoom.transform.GetComponent<BoxCollider>().bounds; }
		}
	}
}
