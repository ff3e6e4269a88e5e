/*
 * Records one sighting of a unit: the unit itself, its position, its Collider and the level time
 * at construction.
 */
using UnityEngine;
using UnityEngine.AI;

namespace DORSARA.Helpers
{
    public class Observation
    {
        public Observation(IUnit entity)
        {
            this.entity = entity;
            position = entity.position;
            collider = entity.transform.GetComponent<Collider>();
            timestamp = Time.timeSinceLevelLoad;
        }

        public IUnit entity { get; private set; }
        public Collider collider { get; private set; }
        /// <summary>
        /// Position and timestamp stay settable, so an existing observation can be refreshed
        /// instead of recreated.
        /// </summary>
        public Vector3 position { get; set; }
        public float timestamp { get; set; }
    }
}
