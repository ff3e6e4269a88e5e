using Apex.AI;
using Apex.Serialization;

namespace DORSARA.Unit.Scorer
{
	/// <summary>
	/// Gets the score based on whether the agent think they're idle or not.
	/// </summary>
	public class UnitIsIdle : ContextualScorerBase
	{
		[FriendlyNameAttribute("Not", "Set to true to reverse the logic of the scorer")]
		[ApexSerializationAttribute]
		public bool not;

		[FriendlyNameAttribute("Minimum Velocity", "If unit is slower than this then it is idle")]
		[ApexSerializationAttribute]
		public float threshold;

		public override float Score(IAIContext context)
		{
			var aiContext = (UnitBaseContext) context;
			// Compares the squared speed against the threshold.
			if (aiContext.navMeshAgent.velocity.sqrMagnitude > threshold)
			{
				return not ? score : 0;
			}
			return not ? 0 : score;
		}
	}
}
