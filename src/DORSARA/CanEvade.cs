/*
 * Decides whether the enemy should start evading. It scores 0 while the enemy is already evading
 * or within 2 units of the player. Otherwise it passes by random chance, and only while
 * EvadeCoolDown is true.
 */
using Apex.AI;
using Apex.Serialization;
using UnityEngine.AI;
using Apex.AI.Components;


namespace DORSARA
{
    public class CanEvade : ContextualScorerBase
    {
        [FriendlyName("Sampling Range", "How large a range points are sampled in, in a square with the entity in the center")]
        [ApexSerialization()]
        public float samplingRange = 12.0f;
        [FriendlyName("Sampling Density", "How much distance there is between individual point samples")]
        [ApexSerialization()]
        public float samplingDensity = 1.5f;

        public override float Score(IAIContext context)
        {
            BasicContext myContext = (BasicContext)context;
            BasicContextProvider enemy = myContext.Enemy;
            if(myContext.Enemy.EnemyState == BasicContextProvider.State.Evade)
            {
                return 0;
            }

            if(UnityEngine.Vector3.Distance(enemy.Position, myContext.PlayerAI.Position) < 2f)
            {
                return 0;
            }

            if(myContext.Enemy.HasBulletWast == true)
            {
                // Random.Range with int arguments returns 0 to 4. So below 3 passes 60% of the
                // time after HasBulletWast, and below 1 passes only 20% otherwise. The roll is
                // drawn again on every evaluation.
                if (myContext.Enemy.EvadeCoolDown && UnityEngine.Random.Range(0, 5) < 3)
                {
                    return score;
                }
            }
            else
            {
                if (myContext.Enemy.EvadeCoolDown && UnityEngine.Random.Range(0, 5) < 1)
                {
                    return score;
                }
            }


            return 0;
        }
    }
}
