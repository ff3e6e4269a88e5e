using System.Collections.Generic;
using UnityEngine;

namespace DORSARA
{
    public interface IHasWaypoint
    {
        /// <summary>
        /// A queue, so waypoints come out in the order they were added.
        /// </summary>
        Queue<Transform> waypoints { get; }
        bool HasReachedEndWaypoints { get; set; }
    }
}
