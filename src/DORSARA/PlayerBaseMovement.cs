/*
 * Turns the PlayerBase's move input into Rigidbody velocity and animator blend values, and gives
 * the animator a horizontal aim angle toward the crosshair. Update smooths the input in local
 * space for the X and Z animator floats and computes the aim angle. FixedUpdate smooths the same
 * world-space input into velocity. Both stop when the move type is Freezed or the player is dead
 * or frozen, and a death or level exit sets Freezed and zeroes velocity and the animator floats.
 */
using UnityEngine;




namespace DORSARA
{
	[RequireComponent(typeof(PlayerBase))]
	public class PlayerBaseMovement : MonoBehaviour
	{
		#region References
		[Header("Component References")]
		[SerializeField] private Animator _animator;
		[SerializeField] protected Rigidbody _rigidBody;
		PlayerBase _playerBase;
		#endregion

		#region Settings

		[SerializeField, Range(0, 1)][Header("Settings")]
		private float _smoothTime = 0.3f;

		/// <summary>
		/// Default velocity smoothing is shorter than the animator's 0.3 s, so the body responds
		/// faster than the blend.
		/// </summary>
		[SerializeField, Range(0, 1)]
		private float _smoothTimeVelocity = 0.075f;

		[SerializeField, Range(0, 10)]
		private float _moveSpeed = 3;

		bool _canMove = true;

		#endregion


		#region Fields

		Vector3 _movementDirection;
		Vector3 _smoothVelocityLastFrame;
		float _xVelocity;
		float _yVelocity;
		float _xVelocitySpeed;
		float _yVelocitySpeed;
		Vector3 _lastLeftStickInputAxis;
		Vector3 _leftStickInputAxis;
		private MoveType _moveType;

		#endregion

		public enum MoveType
		{
			Walking,
			Running,
			Freezed
		}


		public Transform _root;
		#region Setup


		void OnEnable()
		{
			GlobalEventsBase.Instance.OnLevelExitPressed += OnLevelExitPressed;
			_playerBase.Events.OnDied += FreezePlayer;
		}

		void OnDisable()
		{
			GlobalEventsBase.Instance.OnLevelExitPressed -= OnLevelExitPressed;
			_playerBase.Events.OnDied -= FreezePlayer;
		}

		void OnLevelExitPressed()
		{
			FreezePlayer(Vector3.zero);
		}

		void FreezePlayer(Vector3 pos)
		{
			_animator.SetFloat("X", 0);
			_animator.SetFloat("Z", 0);
			_rigidBody.velocity = Vector3.zero;
			// Start is the only other place in this class that assigns the move type, so after a
			// death or level exit the player stays stopped.
			_moveType = MoveType.Freezed;
		}

		/// <summary>
		/// Unity calls Reset in the editor when the component is added or reset, filling both
		/// serialized references from this object.
		/// </summary>
		void Reset()
		{
			_animator = GetComponent<Animator>();
			_rigidBody = GetComponent<Rigidbody>();
		}

		void Awake()
		{
			_playerBase = GetComponent<PlayerBase>();
		}

		void Start()
		{
			_moveType = MoveType.Running;
		}

		#endregion


		void Update()
		{
			if (_moveType == MoveType.Freezed || _playerBase.PlayerState == PlayerBase.State.Dead || _playerBase.PlayerState == PlayerBase.State.Freeze) return;
			UpdateMove();
			AimRotation();
		}

		void FixedUpdate()
		{
			if (_moveType == MoveType.Freezed || _playerBase.PlayerState == PlayerBase.State.Dead || _playerBase.PlayerState == PlayerBase.State.Freeze) return;
			MoveFixed();
		}

		void UpdateMove()
		{
			_movementDirection = _playerBase.InputMove;


			// Local space makes the blend relative to facing: with the body yawed so its forward
			// is world +x, input (1,0,0) becomes local (0,0,1), driving Z to 1 and X to 0.
			Vector3 localVelocity = transform.InverseTransformDirection(_movementDirection.x, 0, _movementDirection.z);
			_leftStickInputAxis = new Vector2(localVelocity.x, localVelocity.z);

			//animator smooth
			_leftStickInputAxis.x = Mathf.SmoothDamp(_lastLeftStickInputAxis.x, _leftStickInputAxis.x, ref _xVelocity, _smoothTime);
			// Each axis eases from last frame's value over about _smoothTime, with its speed state
			// carried between calls in the ref fields.
			_leftStickInputAxis.y = Mathf.SmoothDamp(_lastLeftStickInputAxis.y, _leftStickInputAxis.y, ref _yVelocity, _smoothTime);

			_animator.SetFloat("X", _leftStickInputAxis.x);
			_animator.SetFloat("Z", _leftStickInputAxis.y);

			_lastLeftStickInputAxis = _leftStickInputAxis;
		}

		void MoveFixed()
		{
			// Velocity smoothing has its own speed state, separate from the animator smoothing,
			// and continues from last fixed step's stored value.
			Vector3 smoothedMove = new Vector3(
			Mathf.SmoothDamp(_smoothVelocityLastFrame.x, _movementDirection.x, ref _xVelocitySpeed, _smoothTimeVelocity), 0, Mathf.SmoothDamp(_smoothVelocityLastFrame.z, _movementDirection.z, ref _yVelocitySpeed, _smoothTimeVelocity));

			// Full input of 1 with the default speed of 3 settles at 3 units per second.
			Vector3 velocity = smoothedMove * _moveSpeed;

			if (_canMove)
			{
				_rigidBody.velocity = velocity;
				_smoothVelocityLastFrame = smoothedMove;
			}
			else
			{
				_rigidBody.velocity = Vector3.zero;
				_smoothVelocityLastFrame = Vector3.zero;
			}

		}

		void AimRotation()
		{
			Vector3 delta = _playerBase.CrosshairPosition.OnlyXZHeight() - (transform.position.OnlyXZHeight());
			Vector3 aimHorzAxis = _root.InverseTransformDirection(delta);
			// Atan2(x, z) gives degrees from the root's forward, positive to its right: a
			// crosshair straight right gives 90, straight behind gives 180.
			float newHorAimAngle = Mathf.Atan2(aimHorzAxis.x, aimHorzAxis.z) * Mathf.Rad2Deg;
			_animator.SetFloat("HorAimAngle", newHorAimAngle);
		}

		/// <summary>
		/// Flattens both points to y 0, then dots playerUp with the cross of the crosshair
		/// direction and forward, then with the cross of that direction and right, and returns the
		/// pair normalized; a zero pair stays zero.
		/// </summary>
		Vector2 CrosshairAngleDot(Vector3 playerPosition, Vector3 crosshairPostiion, Vector3 playerForward, Vector3 playerRight, Vector3 playerUp)
		{
			crosshairPostiion.y = 0;
			playerPosition.y = 0;

			var normalCrosshairPosition = (crosshairPostiion - playerPosition).normalized;
			var angleHor = Vector3.Dot(playerUp, Vector3.Cross(normalCrosshairPosition, playerForward));
			var angleVer = Vector3.Dot(playerUp, Vector3.Cross(normalCrosshairPosition, playerRight));
			return new Vector2(angleHor, angleVer).normalized;
		}
	}
}
