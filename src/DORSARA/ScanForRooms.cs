/*
 * Registers the enemy once with the room collider it stands in. The first room-layer collider
 * within samplingRange supplies an AIRoom, which is stored in the context and passed to
 * RegisterInRoom.
 */
using UnityEngine;
using Apex.AI;
using Apex.Serialization;
using Apex.AI.Components;


namespace DORSARA
{
    public class ScanForRooms : ActionBase
    {
        [FriendlyName("Sampling Range", "How large a range points are sampled in, in a square with the entity in the center")]
        [ApexSerialization()]
        public float samplingRange = 1.0f;

        public override void Execute(IAIContext context)
        {
            BasicContext myContext = (BasicContext)context;
            LayersHelper layer = SingletonMonoBehaviour<LayersHelper>.instance;

            Collider[] CollidedObjects = new Collider[1];
            Physics.OverlapSphereNonAlloc(myContext.Enemy.Position, samplingRange, CollidedObjects, layer.roomLayer, QueryTriggerInteraction.Ignore);

            for (int i = 0; i < CollidedObjects.Length; i++)
            {
                Collider col = CollidedObjects[i];
                if (col != null)
                {
                    // HasRegistredRoom makes later calls skip registration, so an enemy that walks
                    // into another room stays with the first one.
                    if (myContext.Enemy.HasRegistredRoom == false)
                    {
                        myContext.AiRoom = col.gameObject.GetComponent<AIRoom>();
                        myContext.Enemy.RegisterInRoom(myContext.AiRoom);
                        myContext.Enemy.HasRegistredRoom = true;
                        // An enemy that joins a room already in action goes to Alert at once.
                        if (myContext.AiRoom.IsCurrenltyInAction == true)
                        {
                            myContext.Enemy.EnemyState = BasicContextProvider.State.Alert;
                        }
                    }
                }
            }
        }
    }
}
