/*
 * Returns the inherited score unchanged, whatever the context holds.
 */
using Apex.AI;
using Apex.AI.Components;

namespace DORSARA
{
    public class BasicScore : ContextualScorerBase
    {
        public override float Score(IAIContext context)
        {
            return score;
        }
    }
}
