#region

using System.Collections.Generic;
using Apex.AI;
using Apex.Serialization;
using UnityEngine;

#endregion

namespace DORSARA
{
	public sealed class StartPatrolling : ActionBase
	{
		#region Fields

		/// <summary>
		/// Ping-pong direction is kept on this action object, not on the enemy.
		/// </summary>
		bool isReversed;

		[FriendlyName("Issue Move", "Set to true to also issue an actual move command to the entity")]
		[Apex.Serialization.ApexSerialization]
		public bool issueMove = false;

		[FriendlyName("Set Move Target", "Set to true to also set move target in addition to issuing a move command")]
		[Apex.Serialization.ApexSerialization]
		public bool setMoveTarget = true;

		#endregion

		#region Public_Methods

		public override void Execute(IAIContext context)
		{
			var simpleAIContext = (BasicContext)context;
			var enemy = simpleAIContext.Enemy;

			List<Vector3> patrolPoints = enemy.patrolPoints;
			int pointCount = patrolPoints.Count;
			// No points, nothing to patrol.
			if (pointCount == 0)
			{
				return;
			}

			// The first run starts at point 0 without advancing.
			if (!enemy.isPatrolling)
			{
				// Initialize
				enemy.currentPatrolIndex = 0;
				enemy.isPatrolling = true;
				enemy.PatrolCoolDown = true;
				isReversed = false;
			}
			else
			{
				enemy.PatrolCoolDown = true;

				if (enemy.PatrolPingPong)
				{
					if (!isReversed)
					{
						enemy.currentPatrolIndex++;
					}
					else if (isReversed)
					{
						enemy.currentPatrolIndex--;
					}

					// With three points the index runs 0, 1, 2, 1, 0, 1, 2: stepping past the end
					// goes back two and reverses, and reaching 0 turns forward again.
					if (enemy.currentPatrolIndex >= pointCount)
					{
						enemy.currentPatrolIndex = enemy.currentPatrolIndex - 2;
						isReversed = true;
					}
					else if (enemy.currentPatrolIndex <= 0 && isReversed)
					{
						isReversed = false;
						enemy.currentPatrolIndex = 0;
					}
				}
				else
				{
					// Looping mode wraps from the last point back to 0.
					enemy.currentPatrolIndex++;
					if (enemy.currentPatrolIndex >= pointCount)
					{
						enemy.currentPatrolIndex = 0;
					}
				}
			}

			enemy.MoveTo(patrolPoints[enemy.currentPatrolIndex]);
		}
		#endregion
	}
}
