/*
 * Alerts a resting enemy that sees a dead enemy nearby. It looks for an enemy-layer collider
 * within samplingRange. If that enemy is dead and no obstacle lies between them, it switches this
 * enemy to Alert.
 */
using UnityEngine;
using Apex.AI;
using Apex.Serialization;
using Apex.AI.Components;

namespace DORSARA
{
    public class ScanForDeadEnemies : ActionBase
    {
        [FriendlyName("Sampling Range", "How large a range points are sampled in, in a square with the entity in the center")]
        [ApexSerialization()]
        public float samplingRange = 8.0f;

        public override void Execute(IAIContext context)
        {
            BasicContext myContext = (BasicContext)context;
            LayersHelper layer = SingletonMonoBehaviour<LayersHelper>.instance;

            // The one-slot buffer means at most one collider is examined per call, whichever the
            // query fills in. If that collider is a living enemy, nothing happens; trigger
            // colliders are ignored.
            Collider[] CollidedObjects = new Collider[1];
            Physics.OverlapSphereNonAlloc(myContext.Enemy.Position, samplingRange, CollidedObjects, layer.enemyLayer, QueryTriggerInteraction.Ignore);

            for (int i = 0; i < CollidedObjects.Length; i++)
            {
                Collider col = CollidedObjects[i];
                if (col != null)
                {
                    BasicContextProvider otherEnemy = col.gameObject.GetComponent<BasicContextProvider>();
                    // Only a resting enemy is alerted; one already fighting keeps its state.
                    if (otherEnemy.isAlive == false && (myContext.Enemy.EnemyState == BasicContextProvider.State.Idle ||
                        myContext.Enemy.EnemyState == BasicContextProvider.State.Interaction))
                    {
                        // Line of sight is tested only against obstacleLayer, between both
                        // positions passed through OnlyXZHeight.
                        if (!Physics.Linecast(myContext.Enemy.Position.OnlyXZHeight(), col.transform.position.OnlyXZHeight(), SingletonMonoBehaviour<LayersHelper>.instance.obstacleLayer))
                        {
                            myContext.Enemy.EnemyState = BasicContextProvider.State.Alert;
                        }
                    }
                }
            }
        }
    }
}
