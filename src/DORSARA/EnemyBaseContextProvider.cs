/*
 * Unity component that acts as an enemy unit for the Apex AI. It builds one UnitBaseContext around
 * itself in Awake and returns that same context to every AI that asks for one. Movement goes
 * through a NavMeshAgent, and each frame the agent's desired velocity drives the Animator's
 * movement blend floats. The attack, reload, evade, damage and observation methods have empty
 * bodies. The boolean checks other than HasReachedEndPath return false.
 */
using System;
using System.Collections.Generic;
using Apex.AI;
using Apex.AI.Components;
using DORSARA;
using DORSARA.Helpers;
using UnityEngine;
using UnityEngine.AI;

namespace DORSARA
{
public class EnemyBaseContextProvider : MonoBehaviour, IUnit, IHasMovement, IContextProvider, IHasWaypoint, IHasMemory, ICanEvade, ICanAttack, IHasHealth
{
    [SerializeField] private NavMeshAgent _navMeshAgent;
    [SerializeField] private Animator _animator;
    public Queue<Transform> waypoints { get; private set; }
    public bool HasReachedEndWaypoints { get; set; }
    public IList<Observation> observations { get; private set; }
    public IList<Observation> enemyObservations { get; private set; }
    public float movementSpeed { get; set; }
    public float timeSinceLastEvade { get; set; }
    public float lastAttackTime { get; set; }
    public Transform targetTransform { get; set; }
    public WeaponBase weapon { get; set; }
    public Vector3 position => transform.position;
    public Quaternion rotation { get; private set; }
    public bool active { get; set; }
    public IUnit unit { get; private set; }
    public Vector3 forward => transform.forward;
    public int health { get; private set; }
    
    private UnitBaseContext _context;
    private int _forwardsMoveHash;
    private int _sidewaysMoveHash;
    private const float AnimationDampTime = 0.25f;

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor, and it fills both
    /// serialized references from components on the same GameObject.
    /// </summary>
    private void Reset()
    {
        _navMeshAgent = GetComponent<NavMeshAgent>();
        _animator = GetComponent<Animator>();
    }

    void Awake()
    {
        // Created once here and never replaced, so every caller of GetContext shares this
        // instance.
        _context = new UnitBaseContext(this);
    }

    void Start()
    {
        // Start runs before the first Update, so the hashes are set before UpdateAnimations reads
        // them.
        SetAnimationHashes();
    }

    void Update()
    {
        UpdateAnimations();
    }

    private void SetAnimationHashes()
    {
        _sidewaysMoveHash = Animator.StringToHash("Horizontal");
        _forwardsMoveHash = Animator.StringToHash("Forwards");
    }

    private void UpdateAnimations()
    {
        // Projects the agent's desired velocity onto the forward and right axes and scales it by
        // 2.5, damping over 0.25 s. For example, a desired velocity of 2 units/s straight ahead
        // gives Forwards 5 and Horizontal 0.
        _animator.SetFloat(_forwardsMoveHash, Vector3.Dot(transform.forward, _navMeshAgent.desiredVelocity) * 2.5f, AnimationDampTime, Time.deltaTime);
        _animator.SetFloat(_sidewaysMoveHash, Vector3.Dot(transform.right, _navMeshAgent.desiredVelocity) * 2.5f, AnimationDampTime, Time.deltaTime);
    }

    public void MoveToPosition(Vector3 target)
    {
        _navMeshAgent.SetDestination(target);
    }

    public NavMeshAgent navMeshAgent
    {
        get
        {
            return _navMeshAgent;
        }

        set
        {
            _navMeshAgent = value;
        }
    }

    /// <summary>
    /// aiId is ignored, so every AI receives the same shared context.
    /// </summary>
    public Apex.AI.IAIContext GetContext(Guid aiId)
    {
        return _context;
    }
    
    public void AddObservation(IUnit entity)
    {
    }

    public void AddObservation(Observation observation)
    {
    }

    Transform IUnit.transform => transform;

    public bool CheckIfForwardRollCanBeMade()
    {
        return false;
    }

    public void EvadeRollForward()
    {
        
    }

    public void Attack()
    {
        
    }

    public void Reload()
    {
       
    }

    public void SetWeaponIdle(bool set)
    {
        
    }

    public bool CanSeeTarget()
    {
        return false;
    }

    public void TakeDamage()
    {
        
    }

    public bool CanBeKilled()
    {
        return false;
    }

    /// <summary>
    /// While the path is still being computed, remainingDistance does not yet describe the new
    /// path, so the method returns false first.
    /// </summary>
    public bool HasReachedEndPath()
    {
        if (_navMeshAgent.pathPending)
        {
            return false;
        }

        // Check if we've reached the destination
        if (_navMeshAgent.remainingDistance <= _navMeshAgent.stoppingDistance)
        {
            // Check if the agent has a path or if it's stopped
            // If the agent doesn't have a path or it's stopped, we've reached the end
            return !_navMeshAgent.hasPath || _navMeshAgent.velocity.sqrMagnitude == 0f;
        }
        
        // We haven't reached the destination, or the path is still being calculated
        return false;
    }

    public bool IsDoneIdle()
    {
        return false;
    }
    
    private float _lastIdleTime;
    /// <summary>
    /// Seconds since DoIdleInteraction last ran. Before any call, _lastIdleTime is 0, so the value
    /// equals Time.time.
    /// </summary>
    public float TimeSinceIdle => Time.time - _lastIdleTime;

    public void DoIdleInteraction()
    {
        _lastIdleTime = Time.time;
    }
}
}
