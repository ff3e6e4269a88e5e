/*
 * Apex AI action whose Execute has an empty body, so selecting it changes no unit state.
 */
using Apex.AI;
using Apex.AI.Components;
using Apex.AI.Visualization;
using Apex.Serialization;
using DORSARA.Helpers;
using UnityEngine;

namespace DORSARA
{
    public sealed class EnemyBossMoveToDestination : ActionBase
    {
        public override void Execute(IAIContext context)
        {
        }
    }
}
