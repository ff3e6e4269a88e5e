using UnityEngine;
using UnityEngine.AI;

namespace DORSARA
{
    public interface IHasMovement
    {
        NavMeshAgent navMeshAgent { get; }
        float movementSpeed { get; set; }
        void MoveToPosition(Vector3 position);
    }
}
