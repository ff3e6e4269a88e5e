/*
 * Returns the configured score when the enemy's CanSeeTarget is true, and 0 otherwise.
 */
using Apex.AI;
using UnityEngine;

namespace DORSARA.EnemyUnitBase.Scorer
{
    public class UnitCanSeeTarget : ContextualScorerBase
    {
        public override float Score(IAIContext context)
        {
            var enemy = (EnemyUnitContext) context;
            return enemy.unit.CanSeeTarget ? base.score : 0f;
        }
    }
}
