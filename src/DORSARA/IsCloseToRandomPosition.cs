using Apex.AI.Components;
using Apex.AI;
using Apex.Serialization;
using UnityEngine;

namespace DORSARA
{
    /// <summary>
    /// Test if an option is close to a random position in the room
    /// </summary>
    public class IsCloseToRandomPosition : OptionScorerBase<Vector3>
    {
        /// <summary>
        /// Score that this <c>Considera</c> can give at max
        /// </summary>
        [FriendlyName("Score", "How much this scorer can score at maximum")]
        [ApexSerialization]
        public float score;

        /// <summary>
        /// Distance from enemy to position
        /// </summary>
        [FriendlyName("Proximity", "Distance to be close")]
        [ApexSerialization]
        public float proximity;

        public override float Score(IAIContext context, Vector3 option)
        {
            BasicContext aiContext = (BasicContext)context;
            // Each axis is drawn from -1 to 1, then halved, so the point lies inside a unit cube
            // centred on the room transform in its local space.
            Vector3 randomPositionInRoom = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
            randomPositionInRoom = aiContext.AiRoom.transform.TransformPoint(randomPositionInRoom * .5f);
            float distSq = (randomPositionInRoom - option).sqrMagnitude;
            // Proximity is compared against a squared distance, so a proximity of 4 means within 2
            // units. A new random point is drawn for every option on each call.
            if(distSq < proximity)
            {
                return score;
            }
            return 0f;
        }
    }
}
