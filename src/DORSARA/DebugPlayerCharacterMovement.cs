/*
 * Moves the player's CharacterController and runs a timed dive on the secondary-fire press. Each
 * Update while the player is Alive, stick input times `speed` plus a downward push moves the
 * controller, and UpdateMove feeds the smoothed local velocity to the animator. A press probes the
 * NavMesh ahead with CheckCover, picks the jump animation from the result and sets the state to
 * Action. Update then moves at a fixed 4.5 units per second until a DOTween sequence calls
 * MoveComplete, and CoolDownReset 0.3 s later. `doActionMove` and `canDoActionMove` carry the dive
 * state between the press, the tween callbacks and Update.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;

namespace DORSARA {
public class DebugPlayerCharacterMovement : MonoBehaviour {
	
	public CharacterController controller;
	public PlayerBase _playerBase;
	public Animator _animator;
	public Vector3 ActualSpeed;

	private Vector3 moveDirection = Vector3.zero;
	public float speed = 6.0F;
	public float jumpSpeed = 8.0F;
	public float gravity = 20.0F;
	[SerializeField] private float _smoothTime = 0.3f;
	public float pushPower = 2.0f;
	private bool canDoActionMove = true;

	private Vector3 _lastLeftStickInputAxis;
	private Vector3 _leftStickInputAxis;
	private float _xVelocity;
	private float _yVelocity;
	private float _xVelocitySpeed;
	private float _yVelocitySpeed;
	
	/// <summary>
	/// Sent to the animator as "ObstacleRandom": 2 when CheckCover found a jump, 3 when it did not;
	/// ChangeJumpAnimations cycles it through 0 to 3.
	/// </summary>
	private int jumpIndex = 2;
    private Transform _diveTransform;
    private Vector3 _target;
	private bool doActionMove;
	public Transform tempGoalObject;	
	/// <summary>
	/// Distance that CheckCover moves its probe end toward the obstacle point on each of its at
	/// most 10 iterations.
	/// </summary>
	private float Step = 1f;	
	private Vector3 _direction;
	public Transform Target;
	private Vector3 _rotationTempDirection;
	public LayerMask _layermask;
	public float ShipOfBeer;
	public Transform hitFirst;
	private Vector3 lastInput;

	/// <summary>
	/// Replaced on every CheckCover; before the first dive HasJump is false.
	/// </summary>
	private Cover _cover = new Cover();
	
	private void Start() {
		// Helper object that the dive tween moves, so the tween acts as the dive timer while
		// Update moves the player; it must exist before any press.
		_diveTransform = new GameObject().transform;
		controller.height = 2f;
	}

	private void OnEnable() {
		_playerBase.Events.OnFireSecondPressedDown += CoverPressedDown;
		_playerBase.Events.OnChangedWeapon += OnChangedWeapon;
	}

	/// <summary>
	/// Speed is the item's movement value divided by 10, so 60 gives 6. Pistol, Shotgun and Rifle
	/// use the upgraded value when their movement-speed upgrade is not locked. SMG always
	/// uses the base value, and any other type leaves speed unchanged.
	/// </summary>
	private void OnChangedWeapon(WeaponBase weapon) {
		if (weapon.WeaponItemData.WeaponType == WeaponItemData.Type.Pistol) {
			speed = !GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[(int)WeaponItemData.Upgrade.PistolMovementSpeed] ? weapon.WeaponItemData.MovementSpeedUpgraded / 10 : weapon.WeaponItemData.MovementSpeed / 10;
		}
		else if (weapon.WeaponItemData.WeaponType == WeaponItemData.Type.Shotgun) {
			speed = !GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[(int)WeaponItemData.Upgrade.ShotgunMovementspeed] ? weapon.WeaponItemData.MovementSpeedUpgraded / 10 : weapon.WeaponItemData.MovementSpeed / 10;
		}
		else if (weapon.WeaponItemData.WeaponType == WeaponItemData.Type.SMG) {
			speed = weapon.WeaponItemData.MovementSpeed / 10;
		}
		else if (weapon.WeaponItemData.WeaponType == WeaponItemData.Type.Rifle) {
			speed = !GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[(int)WeaponItemData.Upgrade.RifleMovementSpeed] ? weapon.WeaponItemData.MovementSpeedUpgraded / 10 : weapon.WeaponItemData.MovementSpeed / 10;
		}
	}

	private void OnDisable() {
		_playerBase.Events.OnFireSecondPressedDown -= CoverPressedDown;
		_playerBase.Events.OnChangedWeapon -= OnChangedWeapon;
	}

	private void CoverHoldDown() {
	}
	
	//OnPress Event
	private void CoverPressedDown() {
		// A stick magnitude under 0.1 gives no usable dive direction, and a dead player does not
		// dive, so the press is ignored.
		if (_playerBase.InputMove.magnitude < 0.1 || _playerBase.PlayerState == PlayerBase.State.Dead) {
			return;
		}
		
		// Stays false from the press until CoolDownReset, 0.85 s + 0.3 s = 1.15 s of tween time
		// later, so repeated presses in that span do nothing.
		if (canDoActionMove) {
			canDoActionMove = false;
			_direction = _playerBase.InputMove.normalized;
			controller.stepOffset = 1;
			CheckCover();
			GlobalGameStatistics.Instance.Stats.TimesDived++;
			Debug.DrawRay(transform.position, _direction, Color.red);
			float tempDuration = 0.85f;

			// With no jump found, animation 3 and step offset 0.6; with a jump, animation 2 and
			// step offset 1.
			if (!_cover.HasJump) {
				jumpIndex = 3;
				controller.stepOffset = 0.6f;
			}
			else {
				jumpIndex = 2;
				controller.stepOffset = 1f;
			}
			
			// Point 10 units along the raw input from the start position; Update slerps the facing
			// toward it during the dive.
			_rotationTempDirection = transform.position + _playerBase.InputMove * 10f;
			_playerBase.PlayerState = PlayerBase.State.Action;
			_animator.SetInteger("ObstacleRandom", jumpIndex);
			_animator.SetTrigger("ObstacleJump");
			_animator.SetTrigger("ObstacleJumpLong");
			_diveTransform.position = base.transform.position;
            
			Sequence sequence = DOTween.Sequence();
			sequence.Append(_diveTransform.DOMove(transform.position + _playerBase.InputMove.normalized, tempDuration));
			sequence.AppendCallback(MoveComplete);
			sequence.AppendInterval(0.3f);
			sequence.AppendCallback(CoolDownReset);
			// Fixed for the whole dive: input (0,0,1) with gravity 20 and a 0.016 s press frame
			// gives (0, -0.32, 4.5), which Update scales by each frame's deltaTime.
			moveDirection = _playerBase.InputMove.normalized;
			moveDirection *= 4.5f;
			moveDirection.y -= gravity*Time.deltaTime;
			doActionMove = true;
		}
	}

	private void CoolDownReset() {
		canDoActionMove = true;
	}

	private void MoveComplete() {
		doActionMove = false;
		// Only Action is returned to Alive, so a state set during the dive, such as Dead, is kept.
		if (_playerBase.PlayerState == PlayerBase.State.Action) {
			_playerBase.PlayerState = PlayerBase.State.Alive;
		}

		controller.stepOffset = 0.6f;

		if (_playerBase.IsLevelDone) {
			_playerBase.PlayerState = PlayerBase.State.Freeze;
		}
	}


	private Quaternion LookAtCrosshair(Vector3 target) {
		return Quaternion.LookRotation((target - transform.position).normalized);
	}
	
	/// <summary>
	/// Casts a NavMesh ray from 2 units behind the player to 20 ahead; on an edge hit, it casts
	/// back from the hit toward the start point, moving the cast's origin 1 unit per try toward the
	/// obstacle point. The first reverse hit records the distances and sets HasJump.
	/// </summary>
	private void CheckCover() {
		var start = transform.position;
		var end = transform.position + _direction * 20;
		Vector3 obstaclePosition = Vector3.zero;

		_cover = new Cover();

		NavMeshHit firstHit;
		bool hit = NavMesh.Raycast(transform.position - _direction * 2, end, out firstHit, NavMesh.AllAreas);

		RaycastHit cHit;
		if (Physics.Raycast(transform.position.OnlyXZHeight(), _direction, out cHit, 10f, _layermask.value)) {
			obstaclePosition = cHit.point.OnlyXZ();
		}
		else {
			// With no collider on the layer mask within 10 units, the probe heads toward a point
			// 10 units ahead at height 0.
			obstaclePosition = new Vector3(transform.position.x, 0, transform.position.z) + _direction * 10f;
		}

		if (hit) {
			Debug.DrawRay(firstHit.position, Vector3.up, Color.magenta);
			start = new Vector3(transform.position.x, 0, transform.position.z) - _direction * 2;
			end = firstHit.position;
			_cover.DistanceToFirst = Vector3.Distance(transform.position, firstHit.position);
			bool changedEnd = false;

			for (int i = 0; i < 10; i++) {
				// Stops on the iteration after the reverse cast first hits, so one extra move of
				// `end` happens before leaving.
				if (changedEnd) {
					return;
				}

				NavMeshHit lastHit;
				bool foundLast = NavMesh.Raycast(end, start, out lastHit, NavMesh.AllAreas);
				if (foundLast) {
					changedEnd = true;
					Debug.DrawRay(lastHit.position, Vector3.up, Color.blue);
					_cover.DistanceBetween = Vector3.Distance(firstHit.position, lastHit.position);
					_cover.DistanceToLast = Vector3.Distance(transform.position, lastHit.position);
					_cover.HasJump = true;
				}

				end = Vector3.MoveTowards(end, obstaclePosition, Step);
				Debug.DrawRay(end, Vector3.up, Color.green);
			}
		}
	}
	
	public void ChangeJumpAnimations() {
		if (jumpIndex == 3) {
			jumpIndex = 0;
		}
		else {
			jumpIndex++;
		}
	}

	private void Update() {
		ActualSpeed = controller.velocity;
		// The dive branch comes first, so stick input is ignored while diving; in Action without a
		// dive, Dead or Freeze, nothing moves here.
		if (doActionMove) {
			var rotation = LookAtCrosshair(_rotationTempDirection);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 0.1f);
			controller.Move(moveDirection * Time.deltaTime);
		} else if (_playerBase.PlayerState == PlayerBase.State.Alive) {
			moveDirection = _playerBase.InputMove;
			moveDirection *= speed;
			// A downward push of 200 units per second; with dt 0.02 that is -4, and after the
			// second deltaTime in Move, -0.08 per frame.
			moveDirection.y -= 200 * Time.deltaTime;
			controller.Move(moveDirection * Time.deltaTime);
			
			UpdateMove();
		}

		// Raised on every frame while below -1, not just once.
		if (transform.position.y < -1) {
			_playerBase.Events.EventOnDied(transform.position);
		}
	}
	
	/// <summary>
	/// True when any collider on the layer mask lies on the line from the player to `target`.
	/// </summary>
	bool IsBlocked(Vector3 target) {
		return Physics.Linecast(transform.position, target, _layermask.value)
			;
	}
	
	/// <summary>
	/// Draws only: a forward NavMesh ray, and when the hit's mask is 0, a reverse ray from `end`
	/// back to `start`.
	/// </summary>
	public void RayForStuff(Vector3 start, Vector3 end) {
		NavMeshHit firstHit;
		bool hit = NavMesh.Raycast(start, end, out firstHit, NavMesh.AllAreas);
		Debug.DrawLine(start, end, hit ? Color.red : Color.green);
        
		if (hit) {
			Debug.DrawRay(firstHit.position, Vector3.up, Color.red);
		}

		if (firstHit.mask == 0) {
			Debug.DrawRay(firstHit.position, Vector3.up, Color.blue);
			NavMeshHit secondHit;
			bool hit2 = NavMesh.Raycast(end, start, out secondHit, NavMesh.AllAreas);
			Debug.DrawLine(end, start, hit2 ? Color.white : Color.cyan);

			if (hit2) {
				Debug.DrawRay(secondHit.position, Vector3.up, Color.yellow);
			}
		}
	}
	
	void CheckForJumpEnd(Vector3 start, Vector3 target) {
		
		RaycastHit hit;
		// The ray starts at `start` but its direction is taken from the player's position to
		// `target`; `hitFirst` must be assigned.
		Vector3 direction = target - transform.position;
		if (Physics.Raycast(start, direction, out hit, Mathf.Infinity, _layermask)) {
			hitFirst.position = hit.point.OnlyXZHeight();
			NavMeshHit secondHit;
			bool hit2 = NavMesh.Raycast(start, hit.point, out secondHit, NavMesh.AllAreas);
			Debug.DrawLine(start, secondHit.position, hit2 ? Color.red : Color.green);
            
			if (hit2) {
				Debug.DrawRay(secondHit.position, Vector3.up, Color.red);
			}
		}
	}
	
	void OnControllerColliderHit(ControllerColliderHit hit) {
		Rigidbody body = hit.collider.attachedRigidbody;
		if (body == null || body.isKinematic) {
			return;
		}

		// Hits made while moving mostly downward, such as standing on a body, push nothing.
		if (hit.moveDirection.y < -0.3f) {
			return;
		}

		Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);
		// Replaces the body's whole velocity, so its vertical speed becomes 0: a move direction of
		// (1,0,0) with pushPower 2 gives (2,0,0).
		body.velocity = pushDir * pushPower;
	}
	
	private void UpdateMove() {
		// Half of the world velocity in local space, so running forward at speed 6 gives Z 3
		// before smoothing.
		lastInput = transform.InverseTransformDirection(controller.velocity.x * 0.5f, 0f, controller.velocity.z * 0.5f);
		_leftStickInputAxis.x = lastInput.x;
		_leftStickInputAxis.y = lastInput.z;
		// Smoothed from last frame's value with `_smoothTime`; `_xVelocity` and `_yVelocity` carry
		// SmoothDamp's state between frames.
		_leftStickInputAxis = new Vector2(Mathf.SmoothDamp(_lastLeftStickInputAxis.x, _leftStickInputAxis.x,
				ref _xVelocity, _smoothTime),
			Mathf.SmoothDamp(_lastLeftStickInputAxis.y, _leftStickInputAxis.y, ref _yVelocity, _smoothTime));
		_animator.SetFloat("X", _leftStickInputAxis.x);
		_animator.SetFloat("Z", _leftStickInputAxis.y);
		_lastLeftStickInputAxis = _leftStickInputAxis;
	}
	
	/// <summary>
	/// Filled by CheckCover with distances from the player's position; only HasJump is read here.
	/// </summary>
	class Cover {
		public bool HasJump;
		public float DistanceToFirst;
		public float DistanceToLast;
		public float DistanceBetween;
	}
}
}
