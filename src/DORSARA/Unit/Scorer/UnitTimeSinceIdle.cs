using Apex.AI;
using Apex.Serialization;

namespace DORSARA.Unit.Scorer
{

	/// <summary>
	/// Gets the score based on whether the agent think they're idle or not.
	/// </summary>
	public class UnitTimeSinceIdle : ContextualScorerBase
	{
		[ApexSerializationAttribute]
		[FriendlyNameAttribute("Not", "Set to true to reverse the logic of the scorer")]
		public bool not;

		[FriendlyNameAttribute("Minimum Velocity", "If unit is slower than this then it is idle")]
		[ApexSerializationAttribute]
		public float threshold;

		public override float Score(IAIContext context)
		{
			var aiContext = (UnitBaseContext) context;
			// Measures current speed the same way UnitIsIdle does; it keeps no record of how long
			// the unit has been idle.
			if (aiContext.navMeshAgent.velocity.sqrMagnitude > threshold)
			{
				return not ? score : 0;
			}
			return not ? 0 : score;
		}
	}
}
