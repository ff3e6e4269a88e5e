/*
 * Drives one enemy character and hands the Apex utility AI a context, built in Awake around this
 * component, the player and the AIManager. Awake joins the manager and creates the cooldown timers
 * and patrol list; Start then works out the brave score, copies patrol positions, links animator
 * state behaviours back to this object and sets up the NavMeshAgent. Assigning EnemyState runs
 * ChangeState, which sets agent speed and rotation, aim target, the tweened upper-body layer
 * weight and animator triggers for the new state. Update tracks line of sight to the player and
 * steers the aim target, and Kill hands the body to the PuppetMaster ragdoll and pauses the AI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Apex.AI;
using Apex.AI.Components;
using DG.Tweening;
using RootMotion.Dynamics;
using RootMotion.FinalIK;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.AI;
using BitStrap;
using UnityEngine.Playables;
using NavMeshAgent = UnityEngine.AI.NavMeshAgent;

namespace DORSARA
{
    public class BasicContextProvider : MonoBehaviour, IContextProvider
    {
        /// <summary>
        /// The aiId argument is ignored: every caller gets the same context created in Awake, or
        /// null if Awake has not run yet.
        /// </summary>
        public IAIContext GetContext(Guid aiId)
        {
            return _context;
        }

        private IAIContext _context;

        public enum WeaponState
        {
            Fire,
            Reload
        }

        private WeaponState _weaponState;
        /// <summary>
        /// Written through the EnemyState setter after ChangeState has run, and directly by Kill.
        /// </summary>
        private State _enemyState;

        public WeaponState EnemyWeaponState
        {
            get { return _weaponState; }
            set { _weaponState = value; }
        }

        public bool HasRegistredRoom { get; set; }

        public PlayerAI PlayerAI
        {
            get { return _playerAI; }
        }
        
        public Vector3 Position
        {
            get { return transform.position; }
        }

        public Vector3 Forward
        {
            get { return transform.forward; }
        }


        /// <summary>
        /// Always the zero vector, independent of the NavMeshAgent's own velocity.
        /// </summary>
        public Vector3 DesiredVelocity
        {
            get { return Vector3.zero; }
        }

        public bool PatrolPingPong
        {
            get { return _patrolPingPong; }
        }

        public Transform[] PatrolPath
        {
            get { return _patrolPath; }
        }

        public float BraveScore
        {
            get { return _braveScore; }
        }

        public float Aggressiveness
        {
            get { return _aggressiveness; }
        }

        public float ThreatScore
        {
            get { return _threatScore; }
            set { _threatScore = value; }
        }

        private enum Rank
        {
            Grunt,
            Soldiers,
            Underboss,
            Boss
        }

        /// <summary>
        /// Picks the multiplier Start uses to work out _braveScore.
        /// </summary>
        [SerializeField] private Rank _rank;

        [SerializeField, Range(0.0f, 1.0f)] // from 0 to 1
        private float _aggressiveness;

        [Range(1, 5), SerializeField] private float difficulty;

        private bool TestBool = false;
        public bool HasBulletWast = false;

        [Header("AI Behavior")] [SerializeField]
        private Behavior _behavior;

        private enum Behavior
        {
            Idle,
            Wander,
            Patrol,
            Guard
        }

        [SerializeField] private Transform _guardedObejct;

        /// <summary>
        /// Start reads its Length, so it must not be null; only non-null entries are copied into
        /// _patrolPoints, as positions fixed at Start.
        /// </summary>
        [SerializeField] public Transform[] _patrolPath;

        [SerializeField] public bool _patrolPingPong;

        [SerializeField] private Transform[] _pointOfInterest;

        [Header("Component References")]
        // Component References
        private PlayerAI _playerAI;


        public NavMeshAgent navMeshAgent;

        [SerializeField] private Animator _animator;

        [SerializeField] private AIManager _aiManager;

        public Collider capsuleCollider;

        /// <summary>
        /// Only false is acted on: it clears _isAlive and runs Kill, and each such assignment runs
        /// Kill again; assigning true changes nothing.
        /// </summary>
        public bool isAlive
        {
            get { return _isAlive; }
            set
            {
                if (value == false)
                {
                    _isAlive = value;
                    Kill();
                }
            }
        }
        
        public Transform[] PointOfInterest
        {
            get { return _pointOfInterest; }
        }

        /// <summary>
        /// Feeds _braveScore as (100 - age) times a rank multiplier, e.g. a Grunt aged 18 gets (100
        /// - 18) * 2 = 164.
        /// </summary>
        [Header("AI Settings")] [Range(18, 60), SerializeField] private int _age = 18;

        private float _braveScore;
        private float _threatScore;

        public AIRoom CurrentRoom
        {
            get { return _currentRoom; }
            set { _currentRoom = value; }
        }

        /// <summary>
        /// Assigning the weapon also fires its equip trigger, so assigning null throws; Ammo,
        /// MaxAmmo, FireAtPlayer, ReloadWeapon and Kill all need a weapon set.
        /// </summary>
        public WeaponBase Weapon
        {
            get { return _weapon; }
            set
            {
                _weapon = value;
                _animator.SetTrigger(_weapon.AnimEquipString);
            }
        }

        public int Ammo
        {
            get { return _weapon.Clip; }
        }

        public int MaxAmmo
        {
            get { return _weapon.ClipSize; }
        }

        public bool canSeePlayer
        {
            get { return _canSeePlayer; }
            set { _canSeePlayer = value; }
        }

        /// <summary>
        /// Moves the enemy into Attack unless it is evading or dead; AlertNearByEnemiesDeath calls
        /// this on other enemies. Already being in Attack makes ChangeState return early, so the
        /// attack cooldown is not restarted.
        /// </summary>
        public void SetAlert()
        {
            if (EnemyState != State.Evade && EnemyState != State.Dead)
            {
                EnemyState = State.Attack;
            }
        }

        public void SetRest()
        {
        }

        public bool isVisible
        {
            // Both visibility flags come from EnemyIsVisible components; isVisibleBig is the one
            // that gates Update's sight check and FireAtPlayer.
            get { return _enemyIsVisible.IsVisible; }
        }

        public bool isVisibleBig
        {
            get { return _enemyIsVisibleBig.IsVisible; }
        }

        public enum State
        {
            Idle,
            Alert,
            Attack,
            Dead,
            Evade,
            Interaction,
            Dodge
        }

        /// <summary>
        /// ChangeState runs before the field is stored, so it still sees the old state and can skip
        /// a repeat assignment; setting the same state twice fires no triggers and restarts no
        /// timers.
        /// </summary>
        public State EnemyState
        {
            get { return _enemyState; }
            set
            {
                ChangeState(value);
                _enemyState = value;
            }
        }

        /// <summary>
        /// All five cooldown timers are created in Awake, so reading any cooldown property before
        /// Awake throws.
        /// </summary>
        private CooldownTimer stateAttackChangeCoolDown;

        public bool AttackCoolDown
        {
            get
            {
                if (stateAttackChangeCoolDown.CanWeDoAction())
                {
                    return true;
                }

                return false;
            }
        }

        private CooldownTimer stateAlertChangeCoolDown;

        public bool AlertCoolDown
        {
            get
            {
                if (stateAlertChangeCoolDown.CanWeDoAction())
                {
                    return true;
                }

                return false;
            }
        }

        private CooldownTimer wamderWaitChangeCoolDown;

        /// <summary>
        /// The assigned value is ignored: any assignment restarts the timer with a random whole
        /// number from 1 to 4, since integer Random.Range excludes its upper bound.
        /// </summary>
        public bool WanderCoolDown
        {
            get
            {
                if (wamderWaitChangeCoolDown.CanWeDoAction())
                {
                    return true;
                }

                return false;
            }
            set
            {
                wamderWaitChangeCoolDown.UpdateActionTime(UnityEngine.Random.Range(1, 5));
                // so when out of combat they wait for a random time when finding cover
            }
        }

        [SerializeField] private int _patrolCoolDownTime = 3;

        public int PatrolCoolDownTime
        {
            get { return _patrolCoolDownTime; }
            set { _patrolCoolDownTime = value; }
        }

        private CooldownTimer patrolWaitChangeCoolDown;

        public bool PatrolCoolDown
        {
            get
            {
                if (patrolWaitChangeCoolDown.CanWeDoAction())
                {
                    return true;
                }

                return false;
            }
            // The random wait is 0 up to _patrolCoolDownTime - 1, e.g. 0, 1 or 2 with the default
            // 3; a time of 0 or 1 always gives 0.
            set
            {
                // so when out of combat they wait for a random time when finding cover
                patrolWaitChangeCoolDown.UpdateActionTime(UnityEngine.Random.Range(0, _patrolCoolDownTime));
            }
        }

        private CooldownTimer evadeWaitChangeCoolDown;

        public bool EvadeCoolDown
        {
            get
            {
                if (evadeWaitChangeCoolDown.CanWeDoAction())
                {
                    return true;
                }

                return false;
            }
        }

        public bool IsWalking
        {
            // True for any non-zero desired velocity, however small.
            get { return navMeshAgent.desiredVelocity == Vector3.zero ? false : true; }
        }

        public Vector3 TargetPosition
        {
            get { return _targetPosition; }
            set { _targetPosition = value; }
        }

        /// <summary>
        /// Leaves the previous room before joining the new one, so the enemy is listed in one room
        /// at a time; room must not be null, and re-registering the same room removes and re-adds
        /// it.
        /// </summary>
        public void RegisterInRoom(AIRoom room)
        {
            if (_currentRoom != null)
            {
                _currentRoom.RemoveEnemyFromRoom(this);
            }

            room.RegisterEnemy(this);

            _currentRoom = room;
        }

        /// <summary>
        /// While attacking, asks PlayerAI for the player's position as seen from this enemy;
        /// otherwise falls back to the shared last-known position kept on the AIManager, which
        /// ChangeState writes on death.
        /// </summary>
        public Vector3 LastPlayerObservation
        {
            get
            {
                if (_isAttack)
                {
                    return PlayerAI.GetPosition(this.transform.position);
                }

                return _aiManager.PlayerLastPosition;
            }
        }

        public bool IsAlerted
        {
            get { return _isAlerted; }
            set { _isAlerted = value; }
        }

        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor, pre-filling the
        /// animator and the scene's AIManager.
        /// </summary>
        private void Reset()
        {
            _animator = GetComponent<Animator>();
            _aiManager = FindObjectOfType(typeof(AIManager)) as AIManager;
        }

        private void Awake()
        {
            // Falls back to AIManager.GetAiManager when nothing was assigned; without a manager
            // the enemy is not listed and the context is built with whatever PlayerAI holds,
            // possibly null.
            if (!_aiManager)
            {
                _aiManager = AIManager.GetAiManager();
            }

            if (_aiManager)
            {
                _aiManager.AIEnemies.Add(this);

                if (PlayerAI == null)
                {
                    _playerAI = _aiManager.PlayerAI;
                }
            }

            _context = new BasicContext(PlayerAI, this, _aiManager);

            // Must exist before Start, which adds patrol positions to it.
            _patrolPoints = new List<Vector3>(3);

            stateAttackChangeCoolDown = new CooldownTimer(15);
            stateAlertChangeCoolDown = new CooldownTimer(15);
            wamderWaitChangeCoolDown = new CooldownTimer(15);
            evadeWaitChangeCoolDown = new CooldownTimer(5);
            patrolWaitChangeCoolDown = new CooldownTimer(5);

            HasRegistredRoom = false;
        }

        [SerializeField] private PuppetMaster _puppetMaster;

        [SerializeField] private EnemyIsVisible _enemyIsVisible;


        [SerializeField] private EnemyIsVisible _enemyIsVisibleBig;

        public Material[] _materialRandom;
        public Material[] _materialRandomBlood;
        public SkinnedMeshRenderer _MeshRenderer;
        public GameObject _headHair;


        private EnemyWeaponEquip.Type weaponType;
        public EnemyWeaponEquip _weaponEquio;
        public AimController _aimController;

        /// <summary>
        /// Gives a one-in-two chance of enabling the hair object; it never disables it.
        /// </summary>
        void RandomHeadStuff()
        {
            if (_headHair == null)
            {
                return;
            }

            int random = UnityEngine.Random.Range(0, 2);
            if (random == 0)
            {
                _headHair.SetActive(true);
            }
        }

        private Transform _target;

        private NavMeshPath path;

        /// <summary>
        /// Order matters here: _target must exist before Update or ChangeState can aim at it, and
        /// the animation hashes and state behaviour links must be set before the animator runs
        /// them.
        /// </summary>
        private void Start()
        {
            path = new NavMeshPath();

            GlobalEnemyManager.Instance.RegisterEnemy(this);

            // An empty GameObject whose transform Update moves and the Attack state hands to the
            // AimController as its target.
            _target = new GameObject().transform;

            // The ragdoll stays inactive until Kill switches it on.
            _puppetMaster.gameObject.SetActive(false);

            weaponType = _weaponEquio._weaponType;

            RandomHeadStuff();


            switch (_rank)
            {
                case Rank.Grunt:
                    _braveScore = (100 - _age) * 2;
                    break;
                case Rank.Soldiers:
                    _braveScore = (100 - _age) * 1.5f;
                    break;
                case Rank.Underboss:
                    _braveScore = (100 - _age) * 1.25f;
                    break;
                case Rank.Boss:
                    _braveScore = (100 - _age) * 1;
                    break;
                default:
                    // Reached only by a Rank value outside the four declared ones.
                    throw new ArgumentOutOfRangeException();
            }

            if (_patrolPath.Length > 0)
            {
                currentPatrolIndex = 0;

                for (int i = 0; i < _patrolPath.Length; i++)
                {
                    if (_patrolPath[i] != null)
                    {
                        _patrolPoints.Add(_patrolPath[i].position);
                    }
                }
            }

            SetAnimationHashes();

            // Each state machine behaviour gets a reference back to this enemy; GetBehaviour
            // returns null when the controller has none, and the next assignment then throws.
            EvadeNewDodge[] evadeArray = _animator.GetBehaviours<EvadeNewDodge>();
            for (int i = 0; i < evadeArray.Length; i++)
            {
                evadeArray[i]._context = this;
            }

            evadeBehavior = _animator.GetBehaviour<EvadeDone>();
            evadeBehavior._context = this;

            // find ReloadBehavior
            _reloadBehavior = _animator.GetBehaviour<EnemyReloadBehavior>();
            _reloadBehavior._context = this;

            navMeshAgent = GetComponent<NavMeshAgent>();
            // A random avoidance priority from 0 to 98 per agent.
            navMeshAgent.avoidancePriority = UnityEngine.Random.Range(0, 99);
        }

        public bool IsAttack
        {
            get { return _isAttack; }
            set { _isAttack = value; }
        }

        /// <summary>
        /// Clearing the flag re-enables the NavMeshAgent; setting it true leaves the agent as it
        /// is.
        /// </summary>
        public bool IsDoingInteraction
        {
            get { return _isDoingInteraction; }
            set
            {
                _isDoingInteraction = value;
                if (value == true)
                {
                }
                else
                {
                    navMeshAgent.enabled = true;
                }
            }
        }


        [SerializeField] private bool _isAttack = false;
        private bool _isDoingInteraction = false;

        float elapsed = 0f;

        private CharacterController _characterController;

        /// <summary>
        /// Stops at once after death; Kill also disables the component.
        /// </summary>
        private void Update()
        {
            if (!_isAlive)
            {
                return;
            }

            if (isVisibleBig)
            {
                // _layerWeight is tweened by DOTween in ChangeState, Dodge and DodgeDone, but
                // reaches animator layer 1 only on frames where isVisibleBig is true.
                _animator.SetLayerWeight(1, _layerWeight);

                if (PlayerAI == null)
                {
                    return;
                }

                // A linecast from this position, flattened with OnlyXZHeight, to the player; any
                // hit on the obstacle layer means no sight, and a clear line records the player's
                // position as a target observation on the manager.
                if (Physics.Linecast(this.transform.position.OnlyXZHeight(), PlayerAI.GetPosition(this.transform.position),
                    LayersHelper.instance.obstacleLayer))
                {
                    _canSeePlayer = false;
                }
                else
                {
                    _canSeePlayer = true;
                    _aiManager.AddTargetObservation(PlayerAI.Position);
                }
            }

            // In Attack the aim target follows the manager's first target observation.
            if (_enemyState == State.Attack)
            {
                if (_aiManager._targetObservations.Count > 0)
                {
                    if (isVisibleBig && !_canSeePlayer)
                    {
                        // Subtracting 1 rather than resetting keeps the remainder, so the path
                        // check runs about once a second even with uneven frame times.
                        elapsed = elapsed + Time.deltaTime;
                        if (elapsed > 1f)
                        {
                            elapsed = elapsed - 1f;

                            NavMesh.CalculatePath(this.transform.position,
                                _aiManager._targetObservations[0].OnlyXZHeight(),
                                -1, path);
                            // Walks path corners from the far end toward index 1, skipping corner
                            // 0 (the start) and any corner blocked by an obstacle; each clear
                            // corner farther than closeDistance overwrites _target, so the nearest
                            // of them wins. With clear corners at 30, 20 and 10 units and
                            // closeDistance 15, _target ends on the 20-unit corner.
                            for (int i = path.corners.Length - 1; i > 0; i--)
                            {
                                Vector3 delta = path.corners[i] - this.transform.position;
                                float sqrDistance = delta.sqrMagnitude;
                                bool hitsObstacle =
                                    Physics.Linecast(this.transform.position.OnlyXZHeight(),
                                        path.corners[i].OnlyXZHeight(), LayersHelper.instance.obstacleLayer);
                                if (hitsObstacle)
                                    continue;

                                if (sqrDistance > closeDistance * closeDistance)
                                {
                                    _target.position = path.corners[i].OnlyXZHeight();
                                }
                                else
                                {
                                }
                            }
                        }
                        else if (_target.position == Vector3.zero)
                        {
                            _target.position = _aiManager._targetObservations[0].OnlyXZHeight();
                        }
                    }
                    else
                    {
                        // With sight of the player, or when isVisibleBig is false, the aim goes
                        // straight at the first observation.
                        _target.position = _aiManager._targetObservations[0].OnlyXZHeight(); // works great
                    }
                }

                // Entering combat cuts any playing timeline interaction short; clearing the flag
                // re-enables the agent.
                if (IsDoingInteraction)
                {
                    _PlayableDirector.Stop();
                    IsDoingInteraction = false;
                }
            }
            else
            {
                // Outside Attack the interaction flag mirrors whether the PlayableDirector is
                // playing, so the agent is re-enabled on the frame the timeline stops.
                IsDoingInteraction = _PlayableDirector.state == PlayState.Playing;
            }
        }


        private enum StateHashes
        {
            currentState,
            engagingShootingLayer,
            Crouching,
            Reload,
            FireWeapon,
        }

        /// <summary>
        /// Runs from the EnemyState setter before the field changes, so EnemyState here is still
        /// the old state.
        /// </summary>
        private void ChangeState(State value)
        {
            if (value == EnemyState)
            {
                return;
            }

            switch (value)
            {
                case State.Idle:
                    // Idle eases the upper-body layer to 0 over 0.5 s, lets the agent steer
                    // rotation and drops speed to 1.
                    DOTween.To(() => _layerWeight, x => { _layerWeight = x; }, 0, 0.5f);

                    _aimController.target = null;

                    navMeshAgent.updateRotation = true;

                    navMeshAgent.speed = 1f;
                    _isAlerted = false;
                    animspeed = 0.9f;
                    _animator.SetTrigger("Rest");
                    break;
                case State.Alert:
                    // Alert restarts the alert cooldown with 10 to 19, raises the layer but sets
                    // aim weight to 0, so the enemy moves at speed 2 without aiming.
                    stateAlertChangeCoolDown.UpdateActionTime(UnityEngine.Random.Range(10, 20));

                    _aimController.target = null;

                    DOTween.To(() => _layerWeight, x => { _layerWeight = x; }, 1, 0.25f);

                    navMeshAgent.updateRotation = true;
                    navMeshAgent.speed = 2f;

                    animspeed = 0.5f;
                    _aimController.weight = 0f;
                    _isAlerted = false;
                    _animator.SetTrigger("Alert");
                    break;
                case State.Attack:
                    // Attack restarts its cooldown with 10 to 19, takes rotation away from the
                    // agent, and gives the AimController the _target that Update keeps moving, at
                    // full weight.
                    stateAttackChangeCoolDown.UpdateActionTime(UnityEngine.Random.Range(10, 20));

                    navMeshAgent.speed = 3f;
                    animspeed = 0.5f;

                    navMeshAgent.updateRotation = false;

                    DOTween.To(() => _layerWeight, x => { _layerWeight = x; }, 1, 0.25f);

                    _aimController.target = _target;
                    _aimController.weight = 1f;

                    _isAlerted = true;

                    _animator.SetTrigger("Alert");
                    break;
                case State.Evade:
                    // Evade restarts the evade cooldown with 10 to 14 and lowers the upper-body
                    // layer to 0 over 0.5 s.
                    evadeWaitChangeCoolDown.UpdateActionTime(UnityEngine.Random.Range(10, 15));
                    _animator.SetTrigger("Evade");

                    navMeshAgent.updateRotation = true;

                    DOTween.To(() => _layerWeight, x => { _layerWeight = x; }, 0, 0.5f);

                    break;
                case State.Dead:
                    // Needs a non-null PlayerAI; Kill sets _enemyState directly, so this branch
                    // does not run from Kill.
                    _aiManager.PlayerLastPosition = this.PlayerAI.Position;
                    _aimController.target = null;
                    break;
                case State.Interaction:
                    _animator.SetTrigger("Rest");
                    break;
                case State.Dodge:
                    // Shares Evade's cooldown range but sets no trigger; Dodge fires its own
                    // directional trigger.
                    evadeWaitChangeCoolDown.UpdateActionTime(UnityEngine.Random.Range(10, 15));

                    _aimController.target = null;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        public void SetIkOn()
        {
            _ikWeight = 1;
        }

        public void SetIkOff()
        {
            _ikWeight = 0;
        }

        /// <summary>
        /// Unsigned angle in degrees, 0 to 180, between the facing direction and the direction to
        /// the player.
        /// </summary>
        private float AngleToPlayer()
        {
            var positionVector = this.PlayerAI.GetPosition(transform.position) - transform.position;

            return Vector3.Angle(positionVector, transform.forward);
        }

        /// <summary>
        /// Only the two-handed case raises the layer to 1 over 1 s; false leaves it unchanged.
        /// </summary>
        public void SetWeaponIdle(bool TwoHanded)
        {
            if (TwoHanded)
            {
                DOTween.To(() => _layerWeight, x => { _layerWeight = x; }, 1, 1f);
            }
        }


        /// <summary>
        /// Splits the agent's desired velocity into local forward and sideways parts, scaled by
        /// animspeed and damped; e.g. 3 units/s straight ahead with animspeed 0.5 sends Forwards
        /// toward 1.5 and Horizontal toward 0. The hashes come from SetAnimationHashes in Start.
        /// </summary>
        private void UpdateAnimations()
        {
            Vector3 velocity = navMeshAgent.desiredVelocity;

            float forward = Vector3.Dot(transform.forward, velocity);
            float sideways = Vector3.Dot(transform.right, velocity);

            _animator.SetFloat(forwardsMoveHash, forward * animspeed, animationDampTime, Time.deltaTime);
            _animator.SetFloat(sidewaysMoveHash, sideways * animspeed, animationDampTime, Time.deltaTime);
        }

        private void SetAnimationHashes()
        {
            sidewaysMoveHash = Animator.StringToHash("Horizontal");
            forwardsMoveHash = Animator.StringToHash("Forwards");
        }

        public float LayerWeight
        {
            get { return _layerWeight; }
        }

        private void LateUpdate()
        {
        }

        /// <summary>
        /// Sets the destination with none of MoveTo's checks.
        /// </summary>
        public void MoveDirectTo(Vector3 position)
        {
            navMeshAgent.SetDestination(position);
        }


        /// <summary>
        /// Ignores the request when dead, closer than 2 units (squared distance under 4), when the
        /// player is dead, while a timeline plays, during Interaction, or while already moving
        /// faster than 0.5, so a new destination is taken only when the agent is nearly still.
        /// </summary>
        public void MoveTo(Vector3 position)
        {
            if (!_isAlive)
            {
                return;
            }

            if ((position - transform.position).sqrMagnitude < (2 * 2))
            {
                return;
            }

            if (this.PlayerAI != null && this.PlayerAI.IsAlive == false)
            {
                return;
            }

            if (_PlayableDirector.state == PlayState.Playing)
            {
                return;
            }

            if (_enemyState == State.Interaction)
            {
                return;
            }
            
            if (navMeshAgent.desiredVelocity.magnitude > 0.5f)
            {
                return;
            }

            navMeshAgent.SetDestination(position);
        }


        public void MoveToDelayed(Vector3 position)
        {
            if (!_isAlive)
            {
                return;
            }

            if ((position - transform.position).sqrMagnitude < 2f)
            {
                return;
            }
        }

        /// <summary>
        /// The target only decides whether to evade: anything closer than 1 unit is ignored,
        /// otherwise the state switches to Evade and the agent is given no destination here.
        /// </summary>
        public void EvadeTo(Vector3 target)
        {
            if (!_isAlive)
            {
                return;
            }

            if ((target - transform.position).sqrMagnitude < (1))
            {
                return;
            }

            EnemyState = State.Evade;
        }

        public Transform KillCamFollow;
        public Rigidbody _Rigidbody;

        /// <summary>
        /// Waits 0.1 s, then launches the body: dividing by fixedDeltaTime scales the force with
        /// the physics step, e.g. 400 / 0.02 = 20000. The velocity is then overwritten with
        /// deathDirection's unit vector, jittered by up to 0.1 per axis, times 25, so roughly 25
        /// units/s along deathDirection.
        /// </summary>
        IEnumerator AddForce()
        {
            yield return new WaitForRealSeconds(0.1f);

            _Rigidbody.AddExplosionForce(400 / Time.fixedDeltaTime, transform.position, 2f,
                43400 / Time.fixedDeltaTime);
            _Rigidbody.velocity = new Vector3(deathDirection.normalized.x + UnityEngine.Random.Range(-0.1f, 0.1f),
                deathDirection.normalized.y + UnityEngine.Random.Range(-0.1f, 0.1f),
                deathDirection.normalized.z + UnityEngine.Random.Range(-0.1f, 0.1f)) * 25;
        }

        /// <summary>
        /// Alerts every enemy in the alive list with a clear linecast from this enemy; the linecast
        /// uses the default layers, so any collider in between blocks it.
        /// </summary>
        void AlertNearByEnemiesDeath()
        {
            foreach (var enemy in GlobalEnemyManager.Instance._enemiesAlive)
            {
                bool blocking = Physics.Linecast(this.transform.position, enemy.transform.position);

                if (!blocking) //if there is no obstruction to target
                {
                    enemy.SetAlert();
                }
            }
        }

        /// <summary>
        /// Sets _enemyState directly, so ChangeState's Dead branch is skipped. The ragdoll is
        /// activated before the PuppetMaster is set to Dead, and the Kill trigger is set before the
        /// animator is disabled. Needs a weapon, and _materialRandomBlood must have an entry when a
        /// mesh renderer is set.
        /// </summary>
        public void Kill()
        {
            if (CurrentRoom != null)
            {
                CurrentRoom.AlertAllInRoom();
            }

            _enemyState = State.Dead;
            navMeshAgent.isStopped = true;
            _aimController.target = null;
            _aimController.ik.enabled = false;
            _puppetMaster.gameObject.SetActive(true);
            GlobalEventsBase.Instance.EventOnEnemyDied(_Rigidbody.transform);
            GlobalEnemyManager.Instance.RegisterEnemyDeath(this);

            if (capsuleCollider != null)
            {
                capsuleCollider.enabled = false;
            }

            _puppetMaster.state = PuppetMaster.State.Dead;
            _animator.SetTrigger("Kill");
            StartCoroutine(AddForce());
            _weapon.Drop();


            if (_MeshRenderer != null)
            {
                _MeshRenderer.material = _materialRandomBlood[0];
            }

            if (_animator)
            {
                _animator.enabled = false;
            }

            // Pausing the utility AI and disabling this component stop both decision making and
            // Update.
            GetComponent<UtilityAIComponent>().Pause();
            this.enabled = false;
        }

        float newRandomAngle;
        float _nextTime;
        float RandomAngle;

        /// <summary>
        /// Every 0.25 s picks a new offset angle from -200 to 199 degrees, which newRandomAngle
        /// eases toward. The spread grows with squared distance: none under 50 (about 7 units),
        /// full at 400 (20 units). The return value is the target plus the rotated enemy-to-target
        /// vector, e.g. enemy at the origin, target at (0,0,10) and eased angle 70 give t ≈ 0.14,
        /// 10 degrees, and the point (1.74, 0, 19.85).
        /// </summary>
        Vector3 RotateLookAtTarget(Vector3 target)
        {
            if (Time.time > _nextTime)
            {
                _nextTime = Time.time + 0.25f;
                RandomAngle = Random.Range(-200, 200);
            }

            newRandomAngle = Mathf.Lerp(newRandomAngle, RandomAngle, Time.deltaTime);
            Vector3 distance = target - this.transform.position;
            float sqrDistance = distance.sqrMagnitude;
            float t = Mathf.InverseLerp(50, 400, sqrDistance);
            float angle = Mathf.Lerp(0, newRandomAngle, t);
            Vector3 vectorToTarget = Quaternion.Euler(0, angle, 0) * distance;
            return target + vectorToTarget;
        }


        /// <summary>
        /// Fires only while isVisibleBig holds, the fire interval has passed and the clip is not
        /// empty; the next shot time is now plus the weapon's FireRate.
        /// </summary>
        public void FireAtPlayer()
        {
            if (!isVisibleBig)
            {
                return;
            }

            if (Time.time > _nextFire && _weapon.Clip > 0)
            {
                _nextFire = Time.time + _weapon.FireRate(true);

                Vector3 pos = RotateLookAtTarget(PlayerAI.GetPosition(this.transform.position));
                _weapon.FireEnemy(pos);
                _animator.SetTrigger(_weapon.AnimFireString);
            }
        }

        /// <summary>
        /// Reloads unconditionally, whatever the clip holds.
        /// </summary>
        public void ReloadWeapon()
        {
            _weapon.Reload();
            _animator.SetTrigger("Reloading");
        }

        private void OnEnable()
        {
        }

        public void SetInteractableTrue()
        {
        }

        public void SetInteractableFalse()
        {
        }

        public void ScanForPosistions()
        {
        }

        /// <summary>
        /// BitStrap's Button puts this in the inspector. During a dodge the agent moves the
        /// transform while aiming and upper-body animation are off; pistols, rifles and SMGs step 2
        /// units left or right at random, shotguns 2 units forward.
        /// </summary>
        [Button]
        public void Dodge()
        {
            EnemyState = State.Dodge;

            DOTween.To(() => _layerWeight, x => { _layerWeight = x; }, 0, 0.25f);


            GetComponent<LocomotionSimpleAgent>().ChangeUpdate = true;
            navMeshAgent.updateRotation = false;
            navMeshAgent.updatePosition = true;

            _aimController.weight = 0f;
            _aimController.DoRotation = false;

            Vector3 dodgePos = Vector3.one;

            int random;

            if (_weapon.WeaponItemData.WeaponType == WeaponItemData.Type.Pistol)
            {
                // Integer Random.Range excludes its upper bound, so (0, 2) gives 0 or 1: left or
                // right.
                random = UnityEngine.Random.Range(0, 2);

                if (random == 0)
                {
                    dodgePos = this.transform.position - transform.right * 2;
                    _animator.SetTrigger("EvadeLeft");
                }
                else
                {
                    dodgePos = this.transform.position + transform.right * 2;
                    _animator.SetTrigger("EvadeRight");
                }
            }
            else if (_weapon.WeaponItemData.WeaponType == WeaponItemData.Type.Shotgun)
            {
                dodgePos = this.transform.position + transform.forward * 2;
                _animator.SetTrigger("EvadeForward");

                // rotate towards evade target

                var dir = dodgePos - this.transform.position;

                this.transform.rotation = Quaternion.LookRotation(dir);
            }
            else if (_weapon.WeaponItemData.WeaponType == WeaponItemData.Type.Rifle)
            {
                random = UnityEngine.Random.Range(0, 2);

                if (random == 0)
                {
                    dodgePos = this.transform.position - transform.right * 2;
                    _animator.SetTrigger("EvadeLeft");
                }
                else
                {
                    dodgePos = this.transform.position + transform.right * 2;
                    _animator.SetTrigger("EvadeRight");
                }
            }
            else if (_weapon.WeaponItemData.WeaponType == WeaponItemData.Type.SMG)
            {
                random = UnityEngine.Random.Range(0, 2);

                if (random == 0)
                {
                    dodgePos = this.transform.position - transform.right * 2;
                    _animator.SetTrigger("EvadeLeft");
                }
                else
                {
                    dodgePos = this.transform.position + transform.right * 2;
                    _animator.SetTrigger("EvadeRight");
                }
            }

            navMeshAgent.destination = dodgePos;
        }

        /// <summary>
        /// After 0.55 s returns to Attack and then restores the settings Dodge changed.
        /// </summary>
        public void DodgeDoneStart()
        {
            StartCoroutine(DodgeDoneTimed());
        }

        IEnumerator DodgeDoneTimed()
        {
            yield return new WaitForSeconds(0.55f);

            EnemyState = State.Attack;
            DodgeDone();
        }


        /// <summary>
        /// Undoes Dodge: aiming back at full weight, the agent stops moving the transform itself,
        /// speed 3 and the upper-body layer eased back to 1.
        /// </summary>
        public void DodgeDone()
        {
            _aimController.DoRotation = true;

            navMeshAgent.speed = 3f;
            _aimController.weight = 1f;
            _aimController.enabled = true;
            navMeshAgent.updatePosition = false;
            DOTween.To(() => _layerWeight, x => { _layerWeight = x; }, 1, 0.25f);

            GetComponent<LocomotionSimpleAgent>().ChangeUpdate = false;
        }

        #region HashSets

        int currentAngleHash;
        int engagingHash;
        int crouchingHash;
        int reloadingHash;
        int meleeHash;
        int fireHash;

        public bool isPatrolling { get; set; }

        /// <summary>
        /// Reset to 0 in Start when the patrol path has entries.
        /// </summary>
        public int currentPatrolIndex { get; set; }

        /// <summary>
        /// Ping-pong patrol direction (StartPatrolling), kept per enemy.
        /// </summary>
        public bool isPatrolReversed { get; set; }

        /// <summary>
        /// Path corners nearer than this are never chosen as the aim target in Update; it is
        /// compared squared, 225 with the default.
        /// </summary>
        public float closeDistance = 15;

        private Color _color = Color.red;

        [SerializeField] private bool _isAlert;

        private int forwardsMoveHash;
        private int sidewaysMoveHash;
        private int sprintingHash;

        #endregion

        private float _nextFire;
        private EnemyReloadBehavior _reloadBehavior;
        private EvadeDone evadeBehavior;

        private Vector3 _targetPosition;
        private bool _canSeePlayer;
        private bool _hasMoveTarget;
        private bool _isAlerted;

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<Vector3> patrolPoints
        {
            get { return _patrolPoints; }
        }

        public bool HasMoveTarget
        {
            get { return _hasMoveTarget; }
            set { _hasMoveTarget = value; }
        }

        /// <summary>
        /// Smoothing time passed to Animator.SetFloat by UpdateAnimations.
        /// </summary>
        private float animationDampTime = 0.35f;
        private bool _isAlive = true;
        public AIRoom _currentRoom;
        private List<Vector3> _patrolPoints;
        private float aimLerp = 1;
        public float animspeed = 1;
        private float _ikWeight;

        [Tooltip("The speed of fading out PuppetMaster.pinWeight.")]
        public float fadeOutPinWeightSpeed = 5;

        [Tooltip("The speed of fading out PuppetMaster.muscleWeight.")]
        public float fadeOutMuscleWeightSpeed = 5;

        [Tooltip("The muscle weight to fade out to.")]
        public float deadMuscleWeight = 0.3f;

        /// <summary>
        /// Tweened by DOTween and pushed to animator layer 1 in Update.
        /// </summary>
        private float _layerWeight;
        private WeaponBase _weapon;
        public GameObject Decal_Front;
        public GameObject Decal_Back;

        private float _fireOffset;

        private Quaternion defaultRotation = Quaternion.identity;

        /// <summary>
        /// Direction AddForce launches the body along after death.
        /// </summary>
        public Vector3 deathDirection;

        private Vector3 defaultPosition;
        private bool isDead;
        /// <summary>
        /// Must be assigned: Update reads its state outside Attack and MoveTo reads it on each
        /// call.
        /// </summary>
        public PlayableDirector _PlayableDirector;
    }
}
