/*
 * Scores a candidate position linearly by how far it lies from the player's aim: the angle from
 * the player's forward to it, divided by 180, times score. So 90 degrees with score 10 gives 5.
 */
using UnityEngine;
using Apex.AI;
using Apex.AI.Components;
using Apex.Serialization;

namespace DORSARA.NewStuff.Scorer
{
    public class AngleToTargetOption : OptionScorerBase<Vector3>
    {
        [FriendlyName("Not", "Set to true to reverse the logic of the scorer")]
        [ApexSerialization()]
        public bool not;
        [ApexSerialization()]
        [FriendlyName("Score", "How much this scorer can score at maximum")]
        public float score;


        public override float Score(IAIContext context, Vector3 pos)
        {
            BasicContext myContext = (BasicContext)context;
            Vector3 direction = pos - myContext.PlayerAI.Position;
            float angle = Vector3.Angle(direction, myContext.PlayerAI.Forward);

            float normalized = Mathf.Lerp(0, 1, Mathf.InverseLerp(0, 180, angle));
            return normalized * score;
        }
    }
}
