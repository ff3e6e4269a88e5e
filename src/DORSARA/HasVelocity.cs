/*
 * Apex scorer that returns its score when the enemy's desired velocity is nonzero and 0 otherwise.
 * The Not flag swaps those two outcomes.
 */
using Apex.AI.Components;
using Apex.AI;
using UnityEngine;
using Apex.AI;
using Apex.AI.Components;
using Apex.Serialization;
using UnityEngine;

namespace DORSARA
{
    public sealed class HasVelocity : ContextualScorerBase
    {
        [FriendlyName("Use Desired Velocity", "There are 2 types of velocity: Actual velocity and desired velocity. The actual velocity is the desired velocity + any undesired forces (e.g. gravity, force push, etc.).")]
        [ApexSerialization]
        public bool useDesiredVelocity = false;

        [ApexSerialization, FriendlyName("Not", "Set to true to reverse the logic of the scorer")]
        public bool not = false;

        public override float Score(IAIContext context)
        {
            BasicContext aiContext = (BasicContext)context;
            BasicContextProvider c = aiContext.Enemy;
            
            // Any nonzero component counts as moving. For example, a desired velocity of (0, 0,
            // 0.01) has sqrMagnitude 0.0001, so the moving branch is taken.
            if (c.DesiredVelocity.sqrMagnitude > 0.0f)
            {
                // With Not set, a moving enemy scores 0 and a still one scores the configured
                // score.
                return not ? 0f : this.score;
            }
            else
            {
                return not ? this.score : 0f;
            }
        }
    }
}
