/*
 * Abstract Unity component that gathers the interfaces a unit needs for the Apex AI. It holds
 * shared data in auto-properties and serialized fields and leaves attacking, reloading, evading,
 * observing, moving, taking damage and context creation to subclasses. RequireComponent makes
 * Unity add a NavMeshAgent to any object carrying a subclass.
 */
using System;
using System.Collections.Generic;
using Apex.AI;
using Apex.AI.Components;
using DORSARA.EnemyUnitBase;
using DORSARA.Helpers;
using UnityEngine;
using UnityEngine.AI;
using Random = UnityEngine.Random;

namespace DORSARA
{
    [RequireComponent(typeof(NavMeshAgent))]
    public abstract class UnitBaseContextProvider : MonoBehaviour, IUnit, IHasMovement, IContextProvider, IHasWaypoint,
        IHasMemory, ICanEvade, ICanAttack, IHasHealth
    {
        private UnitBaseContext _context;

        private int _forwardsMoveHash;
        private int _sidewaysMoveHash;
        private const float AnimationDampTime = 0.25f;
        private float _nextFire;

        /// <summary>
        /// Separate from EnemyUnitBaseContextProvider.State; the two enums share only the Idle and
        /// Dead names.
        /// </summary>
        public enum State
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

        [SerializeField]
        private Animator _animator;

        /// <summary>
        /// Protected, so subclasses can drive the serialized agent directly.
        /// </summary>
        [SerializeField]
        protected NavMeshAgent _navMeshAgent;

        [SerializeField]
        private List<Transform> _waypoints;
        private Queue<Transform> _waypointsQueue = new Queue<Transform>();
        
        State _unitState;
        [SerializeField]
        private int _health = 1;

        public Transform targetTransform { get; set; }
        public WeaponBase weapon { get; set; }
        public IList<Observation> observations { get; private set; }
        public IList<Observation> enemyObservations { get; private set; }
        public NavMeshAgent navMeshAgent { get; private set; }
        public float movementSpeed { get; set; }
        public float lastAttackTime { get; set; }
        public float timeSinceLastEvade { get; set; }
        public Queue<Transform> waypoints { get; private set; }
        public bool HasReachedEndWaypoints { get; set; }
        public int health { get; private set; }
        public Vector3 position { get; private set; }
        public Quaternion rotation { get; private set; }

        /// <summary>
        /// Explicit implementation satisfies IUnit.transform with the component's own transform,
        /// which UnitBaseContext reads through the interface.
        /// </summary>
        Transform IUnit.transform => transform;

        public bool active { get; set; }
        public IUnit unit { get; private set; }
        public Vector3 forward { get; private set; }

        public abstract void Attack();

        public abstract void Reload();

        public abstract void SetWeaponIdle(bool set);

        public abstract bool CanSeeTarget();

        public abstract bool CheckIfForwardRollCanBeMade();

        public abstract void EvadeRollForward();

        public abstract void AddObservation(IUnit entity);

        public abstract void AddObservation(Observation observation);

        public abstract void MoveToPosition(Vector3 position);

        /// <summary>
        /// Subclasses choose which context the AI receives for each AI id.
        /// </summary>
        public abstract IAIContext GetContext(Guid aiId);

        public abstract void TakeDamage();

        public abstract bool CanBeKilled();
    }
}
