/*
 * A physics-driven swinging door that polls its hinge angle four times a second. It plays open and
 * close sounds and snaps the door shut when it swings back near zero. Locking freezes the door by
 * making its rigidbody kinematic. A destructible door takes weapon damage and kills nearby enemies
 * through its DoorOpponent. Below 1 health it swaps in the destroyed model, plays effects, counts
 * the door in global stats and deletes the moving door object.
 */
using DG.Tweening;
using UnityEngine;

namespace DORSARA
{
	public class DoorBehavior : MonoBehaviour
	{
		public float Health;

		[SerializeField]
		Transform _doorObject;

		[SerializeField]
		Rigidbody _rigidBody;

		[SerializeField]
		GameObject UIPrompt;

		[SerializeField]
		AudioClip _sfxDoorOpen;

		[SerializeField]
		AudioClip _sfxDoorClose;

		[SerializeField]
		AudioClip _sfxDoorBreak;

		[SerializeField]
		AudioClip _sfxDoorUnlock;

		[SerializeField]
		GameObject _doorComplete;

		[SerializeField]
		GameObject _doorBroken;

		[SerializeField]
		GameObject _doorDestroyed;

		[SerializeField]
		ParticleSystem _fxParticleSystem;

		[SerializeField]
		BoxCollider _doorRayBlocker;

		[SerializeField]
		bool _isDestructible = false;

		bool _isLocked = false;
		bool _isBroken;
		bool _isDestroyed;

		AudioSource _audioSource;
		DoorOpponent _doorOpponent;

		public bool IsDestructible
		{
			get
			{
				return _isDestructible;
			}
		}

		public bool IsOpen
		{
			get
			{
				// Only a local yaw of about 0 counts as closed; any other angle, including a
				// wrapped value such as 359.9, reads as open.
				return !Mathf.Approximately(_doorObject.localEulerAngles.y, 0);
			}
		}

		public bool IsLocked
		{
			get
			{
				return _isLocked;
			}
			set
			{
				// Setting false plays the unlock sound even when the door was already unlocked.
				_isLocked = value;
				if (value)
				{
					_rigidBody.isKinematic = true;
				}
				else
				{
					_rigidBody.isKinematic = false;
					_audioSource.PlayOneShot(_sfxDoorUnlock);
				}
			}
		}

		bool _isOpen = false;

		void Start()
		{
			_audioSource = GetComponent<AudioSource>();
			_doorOpponent = GetComponent<DoorOpponent>();
			// A zero sleep threshold keeps the rigidbody simulated instead of letting it sleep.
			_rigidBody.sleepThreshold = 0;
			// UpdateDoor is called by name, first after 1 second and then every 0.25 seconds.
			InvokeRepeating("UpdateDoor", 1, .25f);
		}

		public void CloseDoor()
		{
			_rigidBody.angularVelocity = Vector3.zero;
			_rigidBody.velocity = Vector3.zero;
			_doorObject.DOLocalRotate(Vector3.zero, 1);
		}

		void KickOpenDoor()
		{

		}

		void DestroyDoor()
		{

		}

		void UpdateDoor()
		{
			if (_isDestroyed) return;

			if (_isLocked) return;

			// Euler angles wrap into the range 0 to 360, so only a yaw between 5 and 355 marks the
			// door open. For example, a yaw of 90 plays the open sound once and sets _isOpen.
			if (_doorObject.localEulerAngles.y > 5)
			{
				if (_doorObject.localEulerAngles.y < 355 && !_isOpen)
				{
					_audioSource.PlayOneShot(_sfxDoorOpen);
					_isOpen = true;

				}
			}

			if (!_isOpen)
				return;

			// Returns unless the yaw is back in the 0 to 5 or 355 to 360 band. For example, 357
			// passes, so motion is stopped and the door tweens to zero in 0.1 s.
			if (!(_doorObject.localEulerAngles.y < 5) && !(_doorObject.localEulerAngles.y > 355))
				return;
			_rigidBody.angularVelocity = Vector3.zero;
			_rigidBody.velocity = Vector3.zero;
			_doorObject.DOLocalRotate(Vector3.zero, .1f);
			_isOpen = false;
			_audioSource.PlayOneShot(_sfxDoorClose);
		}

		public void TakeDamage(int damage, RayWeapon hit)
		{
			if (!_isDestructible)
				return;

			_doorOpponent.KillEnemiesClose(hit);
			Health -= damage;

			if (Health < 5 && !_isBroken)
			{
			}

			// Health is a float: 3 damage taken at 3.5 leaves 0.5, which is below 1 and destroys
			// the door. The _isDestroyed flag stops later hits from repeating this.
			if (Health < 1 && !_isDestroyed)
			{
				_isDestroyed = true;
				_doorRayBlocker.enabled = false;

				// Reparenting takes the effect out from under the door object, which MakeDestroyed
				// deletes.
				_fxParticleSystem.transform.parent = transform;
				_fxParticleSystem.Play();

				_audioSource.PlayOneShot(_sfxDoorBreak);
				MakeDestroyed();
			}
		}

		void MakeBroken()
		{
			_doorComplete.GetComponent<MeshRenderer>().enabled = false;
			_doorBroken.SetActive(true);
		}

		void MakeDestroyed()
		{
			_doorComplete.GetComponent<MeshRenderer>().enabled = false;
			_doorBroken.SetActive(false);
			_doorDestroyed.SetActive(true);

			GlobalGameStatistics.Instance.Stats.DoorsShoot++;
			GlobalGameStatistics.Instance.TrophyCheckDoorsDestroyed();

			DestroyObject(_doorObject.gameObject);
		}
	}
}
