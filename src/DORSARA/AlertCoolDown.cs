/*
 * Scores an Apex AI option by the enemy's cooldown flag for the chosen state. It returns the
 * inherited score when that state may be entered and 0 otherwise. For Alert, the score also passes
 * while the enemy is already alerted. Any state other than Alert, Attack or Evade always scores 0.
 */
using Apex.AI;
using Apex.Serialization;
using Apex.AI.Components;


namespace DORSARA
{
    public class AlertCoolDown : ContextualScorerBase
    {
        [ApexSerialization()]
        [FriendlyName("State", "Sets the Enemy state")]
        public BasicContextProvider.State state;

        public override float Score(IAIContext context)
        {
            BasicContext myContext = (BasicContext)context;

            if (state == BasicContextProvider.State.Alert)
            {
                if (myContext.Enemy.AlertCoolDown == false || myContext.Enemy.IsAlerted)
                {
                    return score;
                }
            }
            else if (state == BasicContextProvider.State.Attack)
            {
                if (myContext.Enemy.AttackCoolDown == false)
                {
                    return score;
                }
            }
            else if (state == BasicContextProvider.State.Evade)
            {
                if (myContext.Enemy.EvadeCoolDown == false)
                {
                    return score;
                }
            }

            return 0;
        }
    }
}
