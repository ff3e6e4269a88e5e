/*
 * Feeds the editor curve with the enemy's ammo as a fraction of MaxAmmo, clamped to 0 to 1, so 6
 * of 24 rounds feeds 0.25.
 */
using UnityEngine;
using Apex.AI.Components;
using Apex.AI;
using Apex.Serialization;

namespace DORSARA.NewStuff.Scorer
{
    public class AmmoCurve : UtilityCurveEditorBaseScorer
    {
        public override float Score(IAIContext context)
        {
            BasicContext myContext = (BasicContext)context;

            int ammo = myContext.Enemy.Ammo;
            int maxAmmo = myContext.Enemy.MaxAmmo;
            float normalized = Mathf.Lerp(0, 1, Mathf.InverseLerp(0, maxAmmo, ammo));
            return GetCurveScore(normalized) * score;
        }
    }
}
