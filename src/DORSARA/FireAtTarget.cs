/*
 * Apex action that fires at the player only when every gate passes: not reloading, in the Attack
 * state, visible, player alive, player in sight, LayerWeight at least 0.9, and the player within
 * 35° of the enemy's forward direction.
 */
#region

using Apex.AI;
using Apex.Serialization;
using UnityEngine;

#endregion

namespace DORSARA
{
	public class FireAtTarget : ActionBase
	{
		#region Fields

		[ApexSerialization]
		[FriendlyName("Minimum Distance", "Minimum distance enemies fire at player")]
		public float minDistance = 5.0f;

		#endregion

		#region Public_Methods
		public override void Execute(IAIContext context)
		{
			var simpleAIContext = (BasicContext)context;
			var enemy = simpleAIContext.Enemy;

			var playerAI = simpleAIContext.PlayerAI;
			var directionToPlayer = ( playerAI.Position - enemy.Position ).normalized;

			if (enemy.EnemyWeaponState == BasicContextProvider.WeaponState.Reload)
				return;

			if (enemy.EnemyState != BasicContextProvider.State.Attack)
			{
				return;
			}

			if (!enemy.isVisible)
				return;

			if (!playerAI.IsAlive)
				return;

			if (!enemy.canSeePlayer)
				return;

			if (enemy.LayerWeight < 0.9f)
				return;

			if (Vector3.Angle(enemy.Forward, directionToPlayer) > 35.0f)
				return;

			enemy.FireAtPlayer();
		}
		#endregion
   }
}
