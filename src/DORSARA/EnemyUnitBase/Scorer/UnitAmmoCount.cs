/*
 * Scores ammo by clamping Ammo over 0 to 20 into 0 to 1, passing it through the curve and scaling
 * by score. For example, 5 ammo gives curve(0.25).
 */
using Apex.AI;
using UnityEngine;

namespace DORSARA.EnemyUnitBase.Scorer
{
    public class UnitAmmoCount : UtilityCurveEditorBaseScorer
    {
        public override float Score(IAIContext context)
        {
            EnemyUnitContext enemy = (EnemyUnitContext) context;
            float ammoFraction = Mathf.Lerp(0f, 1f, Mathf.InverseLerp(0f, 20f, enemy.unit.Ammo));
            return base.GetCurveScore(ammoFraction) * base.score;    
        }
    }
}
