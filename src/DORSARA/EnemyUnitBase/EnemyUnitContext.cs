/*
 * AI context for one enemy, passed to Apex actions and scorers. It keeps the owning
 * EnemyUnitBaseContextProvider, caches its transform, navmesh agent and waypoint queue, and owns
 * the working lists that scanners fill and actions read.
 */
using System.Collections.Generic;
using Apex.AI;
using UnityEngine;
using UnityEngine.AI;

namespace DORSARA.EnemyUnitBase
{
    public class EnemyUnitContext : IAIContext
    {
        public EnemyUnitBaseContextProvider unit;
        
        public IList<GameObject> doorObservations { get; set; }
        public NavMeshAgent navMeshAgent { get; private set; }
        public Queue<Transform> waypoints { get; private set; }
        
        public IList<Vector3> sampledPositions { get; set; }
        public IList<GameObject> POIObservations { get; set; }

        bool active { get; set; }

        public Vector3 Position => SelfTransform.position;
        public Transform SelfTransform { get; private set; }
        

        /// <summary>
        /// The agent and waypoints are read once here, so reassigning them on the provider later
        /// does not change this context. sampledPositions starts with capacity 64 and grows as
        /// needed.
        /// </summary>
        public EnemyUnitContext(EnemyUnitBaseContextProvider unit)
        {
            this.unit = unit;
           
            SelfTransform = this.unit.transform;
            this.navMeshAgent = this.unit.navMeshAgent;
            sampledPositions = new List<Vector3>(64);
            waypoints = this.unit.waypoints;
            doorObservations = new List<GameObject>();
            POIObservations = new List<GameObject>();
        }
        
        
    }
}
