/*
 * Scores on how long ago the unit last evaded, comparing timeSinceLastEvade against seconds since
 * level load.
 */
using Apex.AI;
using Apex.Serialization;
using UnityEngine;

namespace DORSARA
{
    public sealed class EnemyTimeSinceLaseEvade : ContextualScorerBase
    {
        [FriendlyNameAttribute("Not", "Set to true to inverse the logic of this scorer, e.g. instead of scoring when true, it scores when false.")]
        [ApexSerialization(defaultValue = false)]
        public bool not;

        [ApexSerialization(defaultValue = 5f)] public float threshold = 5;

        public override float Score(IAIContext context)
        {
            var aiContext = (UnitBaseContext) context;
            var currentTime = Time.timeSinceLevelLoad;

            // timeSinceLastEvade is used as a timestamp. Example: a last evade at 12, now 15,
            // threshold 5 gives 3 < 5, so this scores, or returns 0 when not is set.
            if (currentTime - ((ICanEvade) aiContext.unit).timeSinceLastEvade < threshold)
            {
                return not ? 0 : score;
            }
            return not ? score : 0;
        }
    }
}
