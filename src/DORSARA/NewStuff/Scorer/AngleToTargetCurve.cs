/*
 * Feeds the curve with the angle between the player's aim and the enemy, mapping 0 to 180 degrees
 * onto 0 to 1, so 45 degrees gives 0.25 and directly behind gives 1.
 */
using UnityEngine;
using Apex.AI;
using Apex.AI.Components;
using Apex.Serialization;


namespace DORSARA.NewStuff.Scorer
{
    public class AngleToTargetCurve : UtilityCurveEditorBaseScorer
    {
        public override float Score(IAIContext context)
        {
            BasicContext myContext = (BasicContext)context;
            Vector3 direction = myContext.Enemy.Position - myContext.PlayerAI.Position;
            float angle = Vector3.Angle(direction, myContext.PlayerAI.Forward);
            
            float normalized = Mathf.Lerp(0, 1, Mathf.InverseLerp(0, 180, angle));

            return GetCurveScore(normalized) * score;
        }
    }
}
