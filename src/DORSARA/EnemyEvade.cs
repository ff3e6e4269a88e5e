/*
 * Apex AI action that records the evade time in seconds since level load, then asks the unit to
 * roll forward; the unit must implement ICanEvade.
 */
using Apex.AI;
using UnityEngine;

namespace DORSARA
{
    public class EnemyEvade : ActionBase
    {
        public override void Execute(IAIContext context)
        {          
            UnitBaseContext aiContext = (UnitBaseContext)context;
            ((ICanEvade)aiContext.unit).timeSinceLastEvade = Time.timeSinceLevelLoad;
            ((ICanEvade)aiContext.unit).EvadeRollForward();
        }
    }
}
