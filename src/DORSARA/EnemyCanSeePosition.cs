/*
 * Scores whether a straight line to a candidate position is unobstructed.
 */
using UnityEngine;
using UnityEngine.AI;
using Apex.AI;
using Apex.Serialization;

namespace DORSARA
{
	/// <summary>
	/// Gets the score based on whether the agent can see a certain position or not.
	/// </summary>
	public sealed class EnemyCanSeePosition : OptionScorerBase<Vector3>
	{
		[FriendlyNameAttribute("Not", "Set to true to reverse the logic of the scorer")]
		[ApexSerializationAttribute]
		public bool not;

		[ApexSerializationAttribute]
		[FriendlyNameAttribute("Score", "How much this scorer can score at maximum")]
		public float score;

		public override float Score(IAIContext context, Vector3 pos)
		{
			var aiContext = (UnitBaseContext)context;

			// Both ends of the line are raised to a fixed height of 1.5, and enemies count as
			// blockers along with obstacles. A hit yields 0, or the score when not is set.
			if (Physics.Linecast(new Vector3(aiContext.unit.position.x, 1.5f, aiContext.unit.position.z),
                new Vector3(pos.x, 1.5f, pos.z),
                LayersHelper.instance.obstacleLayer | LayersHelper.instance.enemyLayer))
			{
				return not ? score : 0;
			}
			return not ? 0 : score;
		}
	}
}
