/*
 * Apex action that sends the enemy to the best-scored point in SampledPositions. A zero result is
 * treated as no position and issues no move, so the world origin itself can never be chosen.
 */
#region

using Apex.AI;
using UnityEngine;

#endregion

namespace DORSARA
{
	public class MoveToBestPosition : ActionWithOptions<Vector3>
	{
		#region Public_Methods

		public override void Execute(IAIContext context)
		{
			var simpleAIContext = (BasicContext)context;

			var targetPosition = GetBest( context, simpleAIContext.SampledPositions );

			if( targetPosition.sqrMagnitude == 0 )
			{
				return;
			}

			simpleAIContext.Enemy.MoveTo( targetPosition );
		}

		#endregion
	}
}
