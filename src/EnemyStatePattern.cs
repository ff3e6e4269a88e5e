/*
 * Runs a simple state machine. Awake builds a PatrolState bound to this component, Start makes it
 * current, and Update forwards every frame to the current state's UpdateState.
 */
#region

using UnityEngine;

#endregion

public class EnemyStatePattern : MonoBehaviour
{
    [HideInInspector]
    public IEnemyState currentState;

    [HideInInspector]
    public PatrolState patrolState;

    public StartState _state;

    public enum StartState
    {
        Idle,

        Room,

        RoomRandom,

        Random,

        Patrol,
    }

    private void Awake()
    {
        patrolState = new PatrolState(this);
    }

    private void Start()
    {
        currentState = patrolState;
    }

    private void Update()
    {
        currentState.UpdateState();
    }
}
