/*
 * Empty abstract subclass of UtilityCurveEditorBaseScorer that adds no members.
 */
using Apex;
using Apex.AI;
using UnityEngine;

namespace DORSARA.EnemyUnitBase.Scorer
{
    public abstract class UnitDistanceToUnit : UtilityCurveEditorBaseScorer
    {
    }
}
