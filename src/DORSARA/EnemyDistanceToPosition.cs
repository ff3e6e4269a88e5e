using Apex.AI;
using Apex.Serialization;
using UnityEngine;

namespace DORSARA
{
	/// <summary>
	/// Gets the score based on the distance to a prticular position.
	/// </summary>
	public class EnemyDistanceToPosition : OptionScorerBase<Vector3>
	{
		[FriendlyNameAttribute("Score", "How much this scorer can score at maximum")]
		[ApexSerializationAttribute]
		public float score;

		/// <summary>
		/// Adds the distance to the score, so farther options rate higher without any cap.
		/// </summary>
		public override float Score(IAIContext context, Vector3 option)
		{
			var aiContext = (UnitBaseContext) context;
			var distance = (aiContext.unit.position - option).magnitude;

			return score + distance;
		}
	}
}
