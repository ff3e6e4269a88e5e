/*
 * Apex action that makes the context's enemy dodge every time the AI runs it, with no distance or
 * state check.
 */
#region

using Apex.AI;
using Apex.Serialization;
using UnityEngine;

#endregion

namespace DORSARA
{
	public class EvadeMove : ActionBase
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

			enemy.Dodge();
		}

		#endregion
	}
}
