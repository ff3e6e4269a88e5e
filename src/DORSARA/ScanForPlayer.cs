using UnityEngine;
using Apex.AI;
using Apex.Serialization;
using Apex.AI.Components;

namespace DORSARA
{
    public class ScanForPlayer : ActionBase
    {
        [FriendlyName("Range", "How should the enemy see")]
        [ApexSerialization()]
        public float distanceRange = 10.0f;

        /// <summary>
        /// Stores line of sight to the nearer player in canSeePlayer for the CanSeePlayer and
        /// AngleToPlayer scorers. Only obstacleLayer blocks the view.
        /// </summary>
        public override void Execute(IAIContext context)
        {
            BasicContext myContext = (BasicContext)context;
            PlayerAI player = myContext.PlayerAI;
            BasicContextProvider enemy = myContext.Enemy;

            
            if (Physics.Linecast(enemy.Position.OnlyXZHeight(), player.GetPosition(enemy.Position), SingletonMonoBehaviour<LayersHelper>.instance.obstacleLayer))
            {
                myContext.Enemy.canSeePlayer = false;
            }
            else
            {
                myContext.Enemy.canSeePlayer = true;
                // Drawn only in the Scene view.
                Debug.DrawLine(enemy.Position, player.Position, Color.red);
            }
        }
    }
}
