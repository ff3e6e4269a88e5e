/*
 * Like MoveToBestPosition, but after issuing the move it also records the target on the enemy and
 * sets WanderCoolDown. A zero result is treated as no position and changes nothing.
 */
#region

using Apex.AI;
using UnityEngine;

#endregion

namespace DORSARA
{
	public class MoveToBestRandomPosition : ActionWithOptions<Vector3>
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
			simpleAIContext.Enemy.TargetPosition = targetPosition;
			simpleAIContext.Enemy.WanderCoolDown = true;
		}

		#endregion
	}
}
