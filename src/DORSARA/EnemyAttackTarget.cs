/*
 * Apex AI action that triggers the context unit's attack, but only while the unit roughly faces
 * its target.
 */
using Apex.AI;
using UnityEngine;

namespace DORSARA
{
    public class EnemyAttackTarget : ActionBase
    {
        public override void Execute(IAIContext context)
        {
            UnitBaseContext aiContext = (UnitBaseContext) context;        
    
            IUnit owner = aiContext.unit;
            Vector3 toTarget = ((ICanAttack) owner).targetTransform.position - owner.position;
            Vector3 toTargetDir = toTarget.normalized;

            // Vector3.Angle is unsigned, so a target 31 degrees to either side skips the attack
            // this tick.
            if (Vector3.Angle(owner.forward, toTargetDir) > 30f)
                return;
            ((ICanAttack) owner).Attack();
        }
    }
}
