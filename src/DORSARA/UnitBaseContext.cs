/*
 * AI context built from any IUnit. It caches the unit's transform and casts the unit to
 * IHasMovement and IHasWaypoint for its agent and waypoint queue. A unit lacking either interface
 * makes construction throw InvalidCastException.
 */
using System.Collections.Generic;
using Apex.AI;
using DORSARA.Helpers;
using UnityEngine;
using UnityEngine.AI;

namespace DORSARA
{
    public class UnitBaseContext : IAIContext
    {
        public IUnit unit { get; private set; }
        public IList<GameObject> doorObservations { get; set; }
        public NavMeshAgent navMeshAgent { get; private set; }
        public Queue<Transform> waypoints { get; private set; }
        public IList<Vector3> sampledPositions { get; set; }
        public IList<GameObject> POIObservations { get; set; }
        bool active { get; set; }

        public Vector3 Position => Self.position;
        public Transform Self { get; private set; }

        public UnitBaseContext(IUnit unit)
        {
            this.unit = unit;
            Self = unit.transform;
            this.navMeshAgent = ((IHasMovement)this.unit).navMeshAgent;
            // Starts with capacity 64 and grows if a scan yields more points.
            sampledPositions = new List<Vector3>(64);
            waypoints = ((IHasWaypoint)this.unit).waypoints;
            doorObservations = new List<GameObject>();
        }
    }
}
