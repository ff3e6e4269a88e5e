/*
 * Scores a candidate position by its distance to the nearest observed door, ignoring the unit's
 * own object.
 */
using System.Collections;
using System.Collections.Generic;
using Apex.AI;
using Apex.Serialization;
using UnityEngine;
using UnityEngine.Scripting;

namespace DORSARA
{
	/// <summary>
	/// Gets the score based on the distance to a door.
	/// </summary>
	public sealed class EnemyDistanceToDoor : OptionScorerBase<Vector3>
	{
		[FriendlyNameAttribute("Score", "How much this scorer can score at maximum")]
		[ApexSerializationAttribute]
		public float score;

		public override float Score(IAIContext context, Vector3 position)
		{
            UnitBaseContext uContext = (UnitBaseContext)context;
			IList<GameObject> observations = uContext.doorObservations;
            
			int count = observations.Count;
            // With no door observations, the result is 0.
            if (count == 0)
            {
                return 0;
            }

			Vector3 closestObservationPosition = Vector3.zero;
			float closestDistance = float.MaxValue;

			for (int i = 0; i < count; i++)
            {
			GameObject entity = observations[i];
			
			if (entity != uContext.Self.gameObject)
			{
			    // Squared distances are enough to find the closest door, and they avoid a square
			    // root per door.
			    float qSqrMagnitude = (position - entity.gameObject.transform.position).sqrMagnitude;
			    if (qSqrMagnitude < closestDistance)
			    {
				    closestDistance = qSqrMagnitude;
				    closestObservationPosition = entity.gameObject.transform.position;
			    }
			}
            }

			// A zero vector here means no door other than the unit itself was found. A door
			// standing exactly at the world origin is treated the same way.
			if (closestObservationPosition.sqrMagnitude == 0)
            {
                return 0;
            }

			
			// The score grows with distance: a score of 2 with the nearest door 4 units away gives
			// 8.
			return this.score * (position - closestObservationPosition).magnitude;
		}
	}
}
