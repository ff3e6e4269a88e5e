/*
 * Apex action that moves the enemy to the best-scored candidate from SampledEvadePositions. A zero
 * vector from GetBest counts as no candidate, and the enemy switches to Attack instead.
 */
#region

using Apex.AI;
using UnityEngine;

#endregion

namespace DORSARA
{
	public class EvadToBestPosition : ActionWithOptions<Vector3>
	{
		#region Public_Methods

		public override void Execute(IAIContext context)
		{
			var simpleAIContext = (BasicContext)context;

			var targetPosition = GetBest( context, simpleAIContext.SampledEvadePositions );

			if( targetPosition.sqrMagnitude == 0 )
			{
				simpleAIContext.Enemy.EnemyState = BasicContextProvider.State.Attack;
				return;
			}

			simpleAIContext.Enemy.EvadeTo( targetPosition );
		}

		#endregion
	}
}
