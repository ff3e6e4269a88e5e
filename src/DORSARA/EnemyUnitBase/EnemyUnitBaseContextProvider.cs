/*
 * Unity component that holds an enemy's navigation, animation and patrol state and returns one
 * EnemyUnitContext to the Apex AI. Awake builds the context and patrol cooldown timer. Start makes
 * the listed rigidbodies inert and disables the listed colliders. While IsVisibleBig holds, Update
 * feeds animator blend values from the agent's desired velocity and switches agent rotation off
 * near standstill. Patrol actions call HasReachedEndPath, IsPatrolCoolDownDone and
 * SamplePatrolPoints in turn. The last of these steps back and forth through _waypoints and fills
 * patrolSampledPositions for scoring.
 */
using System;
using System.Collections.Generic;
using Apex.AI;
using Apex.AI.Components;
using DORSARA.Helpers;
using UnityEngine;
using UnityEngine.AI;

namespace DORSARA.EnemyUnitBase
{
    public class EnemyUnitBaseContextProvider : MonoBehaviour, IContextProvider
    {
        [SerializeField]
        private NavMeshAgent _navMeshAgent;

        [SerializeField]
        private Animator _animator;

        [SerializeField]
        private Rigidbody[] _rigidbody;
        
        [SerializeField]
        private Collider[] _colliders;
        
        /// <summary>
        /// Patrol route indexed directly by SamplePatrolPoints, which therefore needs at least one
        /// entry; HasWaypoint reports whether there is one.
        /// </summary>
        [SerializeField]
        private Transform[] _waypoints;
        
        private EnemyUnitContext _context;

        /// <summary>
        /// Animator parameter IDs, filled from the parameter names by SetAnimationHashes in Start.
        /// </summary>
        private int _forwardsMoveHash;
        private int _sidewaysMoveHash;
        /// <summary>
        /// Damping time passed to Animator.SetFloat, so blend values ease toward their target
        /// instead of jumping.
        /// </summary>
        private const float AnimationDampTime = 0.25f;

        private State _enemyState;

        public enum State
        {
            Idle,
            Alert,
            Attack,
            Reloading,
            Cover,
            Dead,
            Evade
        }
        
        public Queue<Transform> waypoints { get; private set; }
        public bool HasReachedEndWaypoints { get; set; }
        public IList<Observation> observations { get; private set; }
        public IList<Observation> enemyObservations { get; private set; }
        public float movementSpeed { get; set; }
        public float timeSinceLastEvade { get; set; }
        public float lastAttackTime { get; set; }
        public Transform targetTransform { get; set; }
        public WeaponBase weapon { get; set; }

        private Transform _currentTarget;
        /// <summary>
        /// Read through Ammo; UnitAmmoCount maps it onto 0 to 20.
        /// </summary>
        public int _ammo;

        #region IUNIT Interface
        public Vector3 position => transform.position;
        public Quaternion rotation { get; private set; }
        
        
        
        #endregion

        public bool active { get; set; }
        public IUnit unit { get; private set; }
        public Vector3 forward { get; private set; }
        public int health { get; private set; }

        [SerializeField]
        private EnemyIsVisible _enemyIsVisible;
        
        /// <summary>
        /// Its IsVisible result gates all of Update: while it is false, animations and rotation
        /// switching are not updated.
        /// </summary>
        [SerializeField]
        private EnemyIsVisible _enemyIsVisibleBig;

        public EnemyUnitBaseContextProvider.State EnemyState
        {
            get { return _enemyState; }
            set { _enemyState = value; }
        }

        public Transform CurrentTarget
        {
            get { return _currentTarget; }
            set { _currentTarget = value; }
        }

        public bool CanSeeTarget => true;
        public int Ammo => _ammo;

        public float DistanceToTarget => 4;
        public bool HasWaypoint => _waypoints.Length > 0;

        public bool IsVisible => _enemyIsVisible.IsVisible;

        public bool IsVisibleBig => _enemyIsVisibleBig.IsVisible;

        /// <summary>
        /// Unity calls Reset in the editor when the component is added or reset; it fills the agent
        /// and animator from the same GameObject.
        /// </summary>
        private void Reset()
        {
            _navMeshAgent = GetComponent<NavMeshAgent>();
            _animator = GetComponent<Animator>();
        }
        
        /// <summary>
        /// Multiplier applied to the velocity projections before they reach the animator; at 0 both
        /// blend values are driven to 0.
        /// </summary>
        public float AnimationsSpeed;
        
        private void Awake()
        {
            // The context is built here, before any Start, so GetContext can return it from the
            // first AI tick.
            _context = new EnemyUnitContext(this);
            
            _patrolCooldownTimer = new CooldownTimer(2.0f);
        }

        private void Start()
        {
            SetAnimationHashes();

            // Each listed body becomes kinematic, stops detecting collisions and is put to sleep,
            // so physics leaves it alone until these flags are changed.
            foreach (var rigidBody in _rigidbody)
            {
                rigidBody.isKinematic = true;
                rigidBody.detectCollisions = false;
                rigidBody.Sleep();
            }

            foreach (var collider in _colliders)
            {
                collider.enabled = false;
            }
        }

        private void Update()
        {
            if (!IsVisibleBig)
                return;
            
            UpdateAnimations();
            
            // A squared desired speed below 0.1 means a speed under about 0.32; rotation is
            // switched off there and switched back on once the agent wants to move faster.
            if (_navMeshAgent.desiredVelocity.sqrMagnitude < 0.1)
            {
                _navMeshAgent.updateRotation = false;
            }
            else if (!_navMeshAgent.updateRotation)
            {
                _navMeshAgent.updateRotation = true;
            }
        }

        private void SetAnimationHashes()
        {
            _sidewaysMoveHash = Animator.StringToHash("Horizontal");
            _forwardsMoveHash = Animator.StringToHash("Forwards");
        }

        private void UpdateAnimations()
        {
            // Blend values are the desired velocity projected on the unit's forward and right
            // axes, times AnimationsSpeed. For example, velocity (0,0,2) while facing +Z with
            // speed 1 gives Forwards 2 and Horizontal 0.
            _animator.SetFloat(_forwardsMoveHash,
                Vector3.Dot(transform.forward, _navMeshAgent.desiredVelocity) * AnimationsSpeed,
                AnimationDampTime,
                Time.deltaTime);

            _animator.SetFloat(_sidewaysMoveHash,
                Vector3.Dot(transform.right, _navMeshAgent.desiredVelocity) * AnimationsSpeed,
                AnimationDampTime,
                Time.deltaTime);
        }

        /// <summary>
        /// Only sets the destination; while the path is still being computed, pathPending makes
        /// HasReachedEndPath return false.
        /// </summary>
        public void MoveToPosition(Vector3 target)
        {
            _navMeshAgent.SetDestination(target);
        }

        public void Patrol()
        {
        }

        public NavMeshAgent navMeshAgent
        {
            get { return _navMeshAgent; }
            set { _navMeshAgent = value; }
        }

        #region IContexctProvider Interface

        /// <summary>
        /// The same context is returned for every AI id.
        /// </summary>
        public IAIContext GetContext(System.Guid aiId)
        {
            return _context;
        }
        #endregion
        
        #region Interfaces

        public void AddObservation(IUnit entity)
        {
            
        }

        public void AddObservation(Observation observation)
        {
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

        public void TakeDamage()
        {
        }

        /// <summary>
        /// True only when no path is pending, the remaining distance is within the stopping
        /// distance, and the agent either has no path or has fully stopped. For example, remaining
        /// 0.3 with stopping 0.5 while still sliding gives false.
        /// </summary>
        public bool HasReachedEndPath()
        {
            if (_navMeshAgent.pathPending)
            {
                return false;
            }
            else
            {
                if (_navMeshAgent.remainingDistance <= _navMeshAgent.stoppingDistance)
                {
                    return !_navMeshAgent.hasPath
                           || _navMeshAgent.velocity.sqrMagnitude == 0f;
                }
            }

            return false;
        }

        public bool IsDoneIdle()
        {
            return false;
        }

        private float _lastIdleTime;
        /// <summary>
        /// _lastIdleTime starts at 0, so before the first DoIdleInteraction this equals the time
        /// since the game started.
        /// </summary>
        public float TimeSinceIdle => Time.time - _lastIdleTime;

        public void DoIdleInteraction()
        {
            _lastIdleTime = Time.time;
        }

        private CooldownTimer _patrolCooldownTimer;
        public bool IsPatrolCoolDownDone => _patrolCooldownTimer.CanWeDoAction();

        /// <summary>
        /// Integer Random.Range excludes the maximum, so the timer gets a whole number from 5 to
        /// 19.
        /// </summary>
        public void StartPatrolCoolDown()
        {
            var randomTime = UnityEngine.Random.Range(5, 20);
            _patrolCooldownTimer.UpdateActionTime(randomTime);
        }

        private float _lastPatrolTime;

        public float TimeSinceLastPatrol => Time.time - _lastPatrolTime;
        private int _patrolIndex = 0;
        /// <summary>
        /// Direction of travel through _waypoints: false steps up, true steps down.
        /// </summary>
        private bool isReversed = false;
        /// <summary>
        /// Refilled by each SamplePatrolPoints call and read by UnitPatrol as its options.
        /// </summary>
        public List<Vector3> patrolSampledPositions = new List<Vector3>();
        private float samplingRange = 5.0f;
        private float samplingDensity = 0.5f;
        
        public void SamplePatrolPoints()
        {
            // The target waypoint is read before the index moves, so after this call the index
            // already points at the next waypoint to visit.
            var patrolPos = _waypoints[_patrolIndex].position;
            _lastPatrolTime = Time.time;
            StartPatrolCoolDown();
            if (!isReversed)
            {
                _patrolIndex++;
            }
            else if (isReversed)
            {
                _patrolIndex--;
            }

            // Past the end, the index jumps back to the second-to-last waypoint and reverses;
            // reaching 0 while reversed turns it forward again. With four waypoints the visits run
            // 0,1,2,3,2,1,0,1.
            if(_patrolIndex >= _waypoints.Length)
            {
                _patrolIndex = Mathf.Max(_waypoints.Length - 2, 0);
                isReversed = true;
            }
            else if(_patrolIndex <= 0 && isReversed)
            {
                isReversed = false;
                _patrolIndex = 0;
            }
            
            
            // Cleared first so the list holds only points around this waypoint.
            patrolSampledPositions.Clear();

            // With range 5 and density 0.5, each axis runs from -2.5 to 2.0, giving 10 steps and
            // up to 100 points. The +2.5 edge is excluded. Points sit at the waypoint's height and
            // are searched within 0.25, so only ground near that height produces hits.
            float halfRange = samplingRange * 0.5f;
            for (float x = -halfRange; x < halfRange; x += samplingDensity)
            {
                for (float z = -halfRange; z < halfRange; z += samplingDensity)
                {
                    Vector3 point = new Vector3(patrolPos.x + x, patrolPos.y, patrolPos.z + z);

                    NavMeshHit navMeshHit;
                    // Grid points with no navmesh within the radius under the agent's area mask
                    // add nothing, so the list can end up empty.
                    if (NavMesh.SamplePosition(point, out navMeshHit, samplingDensity * 0.5f,
                        this.navMeshAgent.areaMask))
                    {
                        patrolSampledPositions.Add(navMeshHit.position);
                    }
                }
            }
        }
                #endregion
    }
}
