/*
 * Scales the inherited score by the enemy's BraveScore, so a BraveScore of 0.5 halves it.
 */
using Apex.AI;
using Apex.Serialization;
using Apex.AI.Components;


namespace DORSARA
{
    public class BraveAttackScore : ContextualScorerBase
    {
        public override float Score(IAIContext context)
        {
            BasicContext myContext = (BasicContext)context;

            return myContext.Enemy.BraveScore * score;
        }
    }
}
