using Apex.AI.Components;
using Apex.AI;
using UnityEngine;
using Apex.Serialization;

namespace DORSARA
{
    /// <summary>
    /// Test if the enemy is in a given state
    /// </summary>
    public class IsInState : ContextualScorerBase
    {
        /// <summary>
        /// Set to true to reverse the logic of the scorer
        /// </summary>
        [ApexSerialization, FriendlyName("Not", "Set to true to reverse the logic of the scorer")]
        public bool not = false;

        /// <summary>
        /// Sets the Enemy state
        /// </summary>
        [FriendlyName("State", "Sets the Enemy state")]
        [ApexSerialization]
        public BasicContextProvider.State state;

        public override float Score(IAIContext context)
        {
            BasicContext aiContext = (BasicContext)context;
            // An exact enum match is required. Not flips the result so that any other state gets
            // the full score.
            if (aiContext.Enemy.EnemyState == state)
            {
                return not ? 0f : score;
            }
            else
            {
                return not ? score : 0f;
            }
        }
    }
}
