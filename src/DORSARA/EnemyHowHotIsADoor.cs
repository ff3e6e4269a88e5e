using UnityEngine;

using Apex.AI;
using Apex.Serialization;

namespace DORSARA
{
	/// <summary>
	/// Gets the score based on the distance and direction of a door in relation to the enemy.
	/// </summary>
	public class EnemyHowHotIsADoor : OptionScorerBase<Vector3>
	{
		[FriendlyNameAttribute("Score", "How much this scorer can score at maximum")]
		[ApexSerializationAttribute]
		public float score;

		[ApexSerializationAttribute]
		[FriendlyNameAttribute("Minimum Distance", "If player is behoynd this distance score 0")]
		public float minDistance = 1;

		/// <summary>
		/// Needs a BasicContext, unlike the other scorers; closer to the player scores higher, and
		/// minDistance is unused.
		/// </summary>
		public override float Score(IAIContext context, Vector3 option)
		{
			var aiContext = (BasicContext) context;
			var distance = (aiContext.PlayerAI.Position - option).magnitude;

			return Mathf.Max(0f, score - distance);
		}
	}
}
