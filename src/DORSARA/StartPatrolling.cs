/*
 * Apex action that walks an enemy through its patrol points, one step per run. The first run
 * starts at point 0. Later runs advance the index, either wrapping to 0 or, with PatrolPingPong,
 * turning back at each end. Every run with points sets PatrolCoolDown and ends by moving the enemy
 * to the current point.
 */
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
			// An enemy with no patrol points is left untouched, and its patrol flags are not
			// changed.
			if (pointCount == 0)
			{
				return;
			}

			// Only this branch resets the index to 0, and it runs only while isPatrolling is
			// false; the action never clears that flag itself.
			if (!enemy.isPatrolling)
			{
				// Initialize
				enemy.currentPatrolIndex = 0;
				enemy.isPatrolling = true;
				enemy.PatrolCoolDown = true;
				enemy.isPatrolReversed = false;
			}
			else
			{
				enemy.PatrolCoolDown = true;

				if (enemy.PatrolPingPong)
				{
					if (!enemy.isPatrolReversed)
					{
						enemy.currentPatrolIndex++;
					}
					else if (enemy.isPatrolReversed)
					{
						enemy.currentPatrolIndex--;
					}

					// With three points the index runs 0, 1, 2, 1, 0, 1, 2: stepping past the end
					// goes back two (not below 0, so a single point stays on 0) and reverses, and
					// reaching 0 turns forward again.
					if (enemy.currentPatrolIndex >= pointCount)
					{
						enemy.currentPatrolIndex = Mathf.Max(enemy.currentPatrolIndex - 2, 0);
						enemy.isPatrolReversed = true;
					}
					else if (enemy.currentPatrolIndex <= 0 && enemy.isPatrolReversed)
					{
						enemy.isPatrolReversed = false;
						enemy.currentPatrolIndex = 0;
					}
				}
				else
				{
					// Looping order with three points: 0, 1, 2, 0, 1.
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
