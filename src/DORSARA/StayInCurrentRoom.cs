using Apex.AI.Components;
using Apex.AI;
using UnityEngine;
using Apex.Serialization;

namespace DORSARA
{
    public class StayInCurrentRoom : OptionScorerBase<Vector3>
    {
        /// <summary>
        /// Score that this <c>Considera</c> can give at max
        /// </summary>
        /// <note>
        /// Should be in range of 1-> (:
        /// </note>
        [FriendlyName("Score", "How much this scorer can score at maximum")]
        [ApexSerialization]
        public float score;

        public override float Score(IAIContext context, Vector3 pos)
        {
            BasicContext aiContext = (BasicContext)context;
            // Positions inside the room bounds get the full score.
            if (aiContext.RoomBounds.Contains(pos))
                return score;

            // A fixed penalty of -50 is meant to outweigh most positive scorers so the enemy stays
            // inside the room.
            return -50f;
        }
    }
}
