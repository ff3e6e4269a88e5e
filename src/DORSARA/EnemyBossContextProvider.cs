/*
 * Drives a boss enemy for the Apex Utility AI and exposes it through the movement, waypoint,
 * memory, evade, attack and health interfaces that the scorers read. Awake builds the
 * UnitBaseContext that GetContext hands to the AI. Each frame, Update feeds the animator, turns
 * toward the target unless a forward roll is running, and moves the NavMeshAgent to 3 units past
 * the target on world z while the boss is still behind it. Start must run before any damage,
 * because health changes tween the slider of the boss UI that Start instantiates. Global game
 * events fade that UI's CanvasGroup in and out. Death switches to a ragdoll, pauses the AI and
 * raises the global enemy-death events.
 */
using System;
using System.Collections.Generic;
using Apex.AI;
using Apex.AI.Components;
using DG.Tweening;
using DORSARA;
using DORSARA.Helpers;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace DORSARA
{
    public class EnemyBossContextProvider : MonoBehaviour, IUnit, IHasMovement, IContextProvider, IHasWaypoint, IHasMemory, ICanEvade, ICanAttack, IHasHealth
    {
        /// <summary>
        /// Runtime copy of _waypoints that OnEnable rebuilds; it is handed out through the
        /// waypoints property.
        /// </summary>
        private Queue<Transform> _waypointsQueue = new Queue<Transform>();
        /// <summary>
        /// UpdateHealth maps this onto the slider over a 0 to 10 range.
        /// </summary>
        [SerializeField] private int _health = 1;
        [SerializeField] private float _walkSpeed;
        /// <summary>
        /// InstantiatePrefab needs a Slider and a Text among this prefab's children and a
        /// CanvasGroup on its root.
        /// </summary>
        [SerializeField] private GameObject _uiBossPrefab;

        private Slider _healthSlider;
        private Text _bossNameText;
        private CanvasGroup _canvasGroup;

        public string BossName;

        /// <summary>
        /// Reads and writes the public _player field; Update, LookAtTarget, Attack and CanSeeTarget
        /// all read it.
        /// </summary>
        public Transform targetTransform
        {
            get { return _player; }
            set { _player = value; }
        }

        public WeaponBase weapon { get; set; }

        public float lastAttackTime { get; set; }
        public float timeSinceLastEvade { get; set; }


        /// <summary>
        /// Gets the list of present observations.
        /// </summary>
        /// <value>The observations.</value>
        public IList<Observation> observations { get; private set; }

        public IList<Observation> enemyObservations { get; private set; }

        /// <summary>
        /// The setter stores the value, tweens the slider, fires the EvadeBoss trigger, then kills
        /// the unit once health drops below 1. For example, health 1 followed by TakeDamage gives
        /// 0, so the slider tweens to 0 and KillUnit runs.
        /// </summary>
        public int health
        {
            get { return _health; }
            private set
            {
                _health = value;
                UpdateHealth();
                _animator.SetTrigger("EvadeBoss");
                if (_health < 1)
                {
                    KillUnit();
                }
            }
        }

        /// <summary>
        /// TakeDamage does not consult this check.
        /// </summary>
        public bool CanBeKilled()
        {
            return EnemyState != State.Evade;
        }

        public UnityEngine.AI.NavMeshAgent navMeshAgent
        {
            get { return _navMeshAgent; }
        }

        public float movementSpeed
        {
            get { return _navMeshAgent.speed; }
            set { _navMeshAgent.speed = value; }
        }

        public Queue<Transform> waypoints
        {
            get { return _waypointsQueue; }
        }

        public bool HasReachedEndWaypoints
        {
            get { return _hasReachedEndWaypoint; }
            set { _hasReachedEndWaypoint = value; }
        }

        public Transform self
        {
            get { return transform; }
        }

        public Vector3 position
        {
            get { return transform.position; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
        }

        public bool active { get; set; }

        public IUnit unit
        {
            get { return this; }
        }

        #region Unit State

        /// <summary>
        /// Setting this also calls ChangeState, which acts only for the two attack states.
        /// </summary>
        public state unitState
        {
            get { return _unitState; }
            set
            {
                _unitState = value;
                ChangeState(value);
            }
        }

        /// <summary>
        /// Unit-level states used by unitState; they are separate from the State enum behind
        /// EnemyState.
        /// </summary>
        public enum state
        {
            Idle,
            Walking,
            Running,
            Fleeing,
            AttackWalk,
            AttackRun,
            Dodge,
            Dead
        }

        #endregion

        public Vector3 forward
        {
            get { return transform.forward; }
        }

        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor; it fills the
        /// serialized references from the same GameObject.
        /// </summary>
        private void Reset()
        {
            _navMeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
            _animator = GetComponent<Animator>();
        }

        /// <summary>
        /// The queue is refilled on every enable, so re-enabling the unit starts its route again.
        /// </summary>
        private void OnEnable()
        {
            // Clearing first keeps repeated enables from stacking duplicate waypoints in the
            // queue.
            _waypointsQueue.Clear();
            for (var i = 0; i < _waypoints.Count; i++)
            {
                _waypointsQueue.Enqueue(_waypoints[i]);
            }

            // Every subscription here has a matching removal in OnDisable.
            GlobalEventsBase.Instance.OnPlayerDiedAndNeedRestart += OnPlayerDied;

            GlobalEventsBase.Instance.OnLevelGameStarted += OnLevelGameStarted;
            GlobalEventsBase.Instance.OnLevelExitPressed += OnLevelExitPressed;
            GlobalEventsBase.Instance.OnGamePaused += OnGamePaused;
            GlobalEventsBase.Instance.OnGameResumed += OnGameResumed;
        }

        private void OnDisable()
        {
            GlobalEventsBase.Instance.OnPlayerDiedAndNeedRestart -= OnPlayerDied;

            GlobalEventsBase.Instance.OnLevelGameStarted -= OnLevelGameStarted;
            GlobalEventsBase.Instance.OnLevelExitPressed -= OnLevelExitPressed;
            GlobalEventsBase.Instance.OnGamePaused -= OnGamePaused;
            GlobalEventsBase.Instance.OnGameResumed -= OnGameResumed;
        }

        /// <summary>
        /// The UI starts with a full slider and is invisible, with alpha 0, until a level-start or
        /// resume event fades it in.
        /// </summary>
        private void InstantiatePrefab()
        {
            var prefab = Instantiate(_uiBossPrefab, Vector3.zero, Quaternion.identity);
            _healthSlider = prefab.GetComponentInChildren<Slider>();
            _bossNameText = prefab.GetComponentInChildren<Text>();
            _canvasGroup = prefab.GetComponent<CanvasGroup>();
            _healthSlider.value = 1;
            _canvasGroup.alpha = 0;
            _bossNameText.text = BossName;
        }

        private void UpdateHealth()
        {
            // InverseLerp clamps to 0..1, so health 5 gives 0.5, health 0 gives 0, and anything
            // above 10 gives 1.
            var newHealthValue = Mathf.Lerp(0, 1, Mathf.InverseLerp(0, 10, health));
            // SetUpdate(true) runs the tween on unscaled time, so it still plays while the time
            // scale is 0.
            DOTween
                .To(() => _healthSlider.value, x => _healthSlider.value = x, newHealthValue, 0.5f).SetUpdate(true);
        }

        private void OnPlayerDied()
        {
            DOTween
                .To(() => _canvasGroup.alpha, x => _canvasGroup.alpha = x, 0, 0.5f).SetUpdate(true);
        }

        private void OnLevelGameStarted()
        {
            DOTween
                .To(() => _canvasGroup.alpha, x => _canvasGroup.alpha = x, 1, 0.5f).SetUpdate(true);
        }

        /// <summary>
        /// Pausing hides the UI at once instead of tweening, while resuming fades it back in.
        /// </summary>
        private void OnGamePaused()
        {
            _canvasGroup.alpha = 0;
        }

        private void OnGameResumed()
        {
            DOTween
                .To(() => _canvasGroup.alpha, x => _canvasGroup.alpha = x, 1, 0.5f).SetUpdate(true);
        }

        private void OnLevelExitPressed()
        {
            DOTween
                .To(() => _canvasGroup.alpha, x => _canvasGroup.alpha = x, 0, 0.5f).SetUpdate(true);
        }

        /// <summary>
        /// The context has to exist before the AI calls GetContext.
        /// </summary>
        protected virtual void Awake()
        {
            _context = new UnitBaseContext(this);
        }

        #region State Getter&Setter

        /// <summary>
        /// This is separate from unitState; Start sets it to Attack, and Evade blocks both Attack
        /// and CanBeKilled.
        /// </summary>
        public State EnemyState
        {
            get { return _enemyState; }
            set
            {
                _enemyState = value;
            }
        }

        #endregion

        protected virtual void Start()
        {
            SetAnimationHashes();
            // Integer Random.Range excludes its upper bound, so the priority falls between 0 and
            // 98. Rotation is taken away from the agent because LookAtTarget and EvadeRollForward
            // set it.
            _navMeshAgent.avoidancePriority = Random.Range(0, 99);
            _navMeshAgent.updateRotation = false;

            _animator.SetTrigger("Alert");

            // The animator controller must contain an EvadeDoneBoss behaviour, because
            // GetBehaviour returns null when none exists and the next line dereferences the
            // result.
            evadeBehavior = _animator.GetBehaviour<EvadeDoneBoss>();
            evadeBehavior._context = this;

            _enemyState = State.Attack;

            _navMeshAgent.speed = _walkSpeed;
            
            // The UI is built last, after the agent and animator are configured.
            InstantiatePrefab();
        }

        protected virtual void Update()
        {
            UpdateAnimations();

            // EvadeRollForward sets LookForward, which keeps the roll heading from being
            // overwritten here.
            if (!LookForward)
            {
                LookAtTarget();
            }

            if (_hasReachedEndWaypoint)
                return;
            // Example: with the boss at z 10 and the target at z 20, the destination becomes z 23.
            // Once the boss's z reaches the target's, the destination stops updating and the agent
            // keeps its last one.
            if (transform.position.z < targetTransform.position.z)
            {
                _navMeshAgent.SetDestination(new Vector3(transform.position.x, transform.position.y,
                                                         targetTransform.position.z + 3f));
            }
        }


        #region BehaviourTree

        /// <summary>
        /// Every aiId gets the same context instance.
        /// </summary>
        public IAIContext GetContext(Guid aiId)
        {
            return _context;
        }

        #endregion

        #region Animation

        private int _forwardsMoveHash;
        private int _sidewaysMoveHash;

        const float AnimationDampTime = 0.25f;

        /// <summary>
        /// The hashes are computed once in Start, so UpdateAnimations avoids per-frame string
        /// lookups.
        /// </summary>
        private void SetAnimationHashes()
        {
            _sidewaysMoveHash = Animator.StringToHash("Horizontal");
            _forwardsMoveHash = Animator.StringToHash("Forwards");
        }

        /// <summary>
        /// Updates the animations!
        /// </summary>
        private void UpdateAnimations()
        {
            //Forwards motion
            _animator.SetFloat(_forwardsMoveHash,
                               Vector3.Dot(transform.forward, _navMeshAgent.desiredVelocity) * 2.5f,
                               AnimationDampTime, Time.deltaTime);

            //Sideways motion
            _animator.SetFloat(_sidewaysMoveHash,
                               Vector3.Dot(transform.right, _navMeshAgent.desiredVelocity) * 2.5f,
                               AnimationDampTime, Time.deltaTime);
        }

        #endregion

        #region BehaviorTreeApexUtilityAI_Methods

        /// <summary>
        /// Time.time after which Attack may fire again.
        /// </summary>
        private float _nextFire = 0.0f;

        public virtual void MoveToPosition(Vector3 position)
        {
            _navMeshAgent.SetDestination(position);
        }

        public void AddObservation(IUnit entity)
        {
        }

        public void AddObservation(Observation observation)
        {
        }

        /// <summary>
        /// It always allows the roll, so EnemyCanEvadeForward always scores for this unit.
        /// </summary>
        public bool CheckIfForwardRollCanBeMade()
        {
            return true;
        }

        public void EvadeRollForward()
        {
            // Cleared when the roll's animation state ends (EvadeDoneBoss), so the unit faces the
            // target again.
            LookForward = true;
            // The roll heads toward a point 5 units further along world z.
            var posZ = new Vector3(transform.position.x, transform.position.y, transform.position.z + 5f);
            var relative = (posZ - transform.position.OnlyXZHeight());
            var eulerAngleVariation = Quaternion.Euler(0, 0, 0);


            var targetRotation = eulerAngleVariation * relative;
            var singleStep = 20 * Time.deltaTime;

            var newForward = Vector3.RotateTowards(transform.forward, targetRotation, singleStep, 0.0f);
            // The rotation snaps to the roll direction in one frame, whereas LookAtTarget turns
            // gradually.
            transform.rotation = Quaternion.LookRotation(targetRotation);

            _animator.SetTrigger("EvadeForward");
        }

        public void Attack()
        {
            // No shots are fired while evading.
            if (EnemyState == State.Evade)
            {
                return;
            }

            // Example: a FireRate of 0.5 at Time.time 10 sets _nextFire to 10.5, and any call
            // before then does nothing.
            if (Time.time > _nextFire)
            {
                _nextFire = Time.time + weapon.FireRate(true);
                weapon.FireEnemy(targetTransform.position.OnlyXZHeight());
                _animator.SetTrigger(weapon.AnimFireString);
            }
        }

        public void Reload()
        {
        }

        /// <summary>
        /// Fires the weapon's equip trigger and gives animator layer 1 full weight.
        /// </summary>
        public void SetWeaponIdle(bool set)
        {
            _animator.SetTrigger(weapon.AnimEquipString);
            _animator.SetLayerWeight(1, 1);
        }

        #endregion

        /// <summary>
        /// Float Random.Range includes both ends, so the angle falls in -20..20.
        /// </summary>
        private void RandomAimAngle()
        {
            randomAimAngle = Random.Range(-20f, 20f);
        }

        /// <summary>
        /// Set during a forward roll; while it is true, Update skips LookAtTarget.
        /// </summary>
        public bool LookForward;
        private float randomAimAngle;

        /// <summary>
        /// Quaternion.Euler(0,0,0) is the identity, so the target direction is simply the flattened
        /// offset to the target.
        /// </summary>
        public void LookAtTarget()
        {
            var relative = ((targetTransform.position.OnlyXZHeight()) - transform.position.OnlyXZHeight());
            var eulerAngleVariation = Quaternion.Euler(0, 0, 0);


            var targetRotation = eulerAngleVariation * relative;
            // RotateTowards limits the turn to 20 radians per second; at 60 fps that is about 0.33
            // radians per frame.
            var singleStep = 20 * Time.deltaTime;

            var newForward = Vector3.RotateTowards(transform.forward, targetRotation, singleStep, 0.0f);
            transform.rotation = Quaternion.LookRotation(newForward);
        }

        /// <summary>
        /// Any collider on the obstacle layer between the two points makes this return false.
        /// </summary>
        public bool CanSeeTarget()
        {
            return !Physics.Linecast(transform.position.OnlyXZHeight(),
                targetTransform.position.OnlyXZHeight(),
                LayersHelper.instance.obstacleLayer);
        }

        /// <summary>
        /// Only AttackWalk and AttackRun act here, and both fire Alert. A value outside the enum
        /// throws.
        /// </summary>
        private void ChangeState(state state)
        {
            switch (state)
            {
                case state.Idle:
                    break;
                case state.Walking:
                    break;
                case state.Running:
                    break;
                case state.Fleeing:
                    break;
                case state.AttackWalk:
                    _animator.SetTrigger("Alert");
                    break;
                case state.AttackRun:
                    _animator.SetTrigger("Alert");
                    break;
                case state.Dodge:
                    break;
                case state.Dead:
                    break;
                default:
                    throw new ArgumentOutOfRangeException("state", state, null);
            }
        }

        /// <summary>
        /// The decrement runs through the health setter, which handles the UI, the animation and
        /// death.
        /// </summary>
        public void TakeDamage()
        {
            health--;
        }


        /// <summary>
        /// Ordering matters in this method. The agent stops first. The animator is disabled so it
        /// no longer poses the now non-kinematic ragdoll bones. Bone 11 is then pushed backward at
        /// 50 units per second. The UtilityAIComponent must sit on this GameObject.
        /// </summary>
        private void KillUnit()
        {
            ChangeState(state.Dead);

            navMeshAgent.isStopped = true;
            // Needs at least 12 ragdoll rigidbodies, because index 11 is reported and later
            // pushed.
            GlobalEventsBase.Instance.EventOnEnemyDied(_ragodollRigidbodies[11].transform);

            if (_capsuleCollider != null)
            {
                _capsuleCollider.enabled = false;
            }

            weapon.Drop();
            for (int i = 0; i < _ragodollRigidbodies.Length; i++)
            {
                _ragodollRigidbodies[i].isKinematic = false;
                _ragodollRigidbodies[i].detectCollisions = true;
            }

            if (_animator)
            {
                _animator.enabled = false;
            }

            _ragodollRigidbodies[11].velocity = transform.forward * -50;
            GetComponent<UtilityAIComponent>().Pause();

            // This boss's death raises the all-enemies-dead event directly.
            GlobalEventsBase.Instance.EventOnAllEnemiesDead();
            GlobalGameStatistics.Instance.OnAllEnemiesKilled();
            // Disabling the component stops Update and triggers OnDisable, which drops the UI
            // event subscriptions.
            this.enabled = false;
        }

        #region Editor

        [SerializeField] private Animator _animator;
        [SerializeField] protected UnityEngine.AI.NavMeshAgent _navMeshAgent;
        [SerializeField] private List<Transform> _waypoints;

        [SerializeField] private CapsuleCollider _capsuleCollider;
        /// <summary>
        /// KillUnit indexes element 11 of this array.
        /// </summary>
        [SerializeField] private Rigidbody[] _ragodollRigidbodies;

        private state _unitState;
        private UnitBaseContext _context;


        /// <summary>
        /// A public field, so Unity serializes it and it can be assigned in the inspector.
        /// </summary>
        public Transform _player;
        /// <summary>
        /// In this code, only the HasReachedEndWaypoints setter changes this; once it is true,
        /// Update stops chasing.
        /// </summary>
        private bool _hasReachedEndWaypoint = false;

        #region Enemy State Variables

        private State _enemyState;

        #endregion

        private EvadeDoneBoss evadeBehavior;

        /// <summary>
        /// The boss behaviour states behind EnemyState; Evade blocks Attack and makes CanBeKilled
        /// false.
        /// </summary>
        public enum State
        {
            Idle,
            Alert,
            Attack,
            Dead,
            Evade
        }

        #endregion

        /// <summary>
        /// Explicit implementation that returns the component's own transform.
        /// </summary>
        Transform IUnit.transform { get { return transform; } }
    }
}
