/*
 * Moves a pooled bullet forward each frame and, each physics step, casts a ray over the path
 * covered since the last step, so a hit is found even when one frame's move jumps past a thin
 * collider; on a hit it snaps to the contact point and despawns into its weapon's pool.
 */
using UnityEngine;

namespace DORSARA
{
	public class DebugBulletProjectile : MonoBehaviour
	{
		public LayerMask layerMask;
		[SerializeField]
		private float _velocity;
		private float _tmpVelocity;

		private Rewired.Player _playerController;

		private Vector3 previousPosition;
		private Vector3 movementThisStep;

		private WeaponBase _weapon;

		// Start is called before the first frame update
		void Start()
		{
			previousPosition = transform.position;
		}

        public void OnSpawned()
        {
			// Pooled bullets are reused, so this reset keeps the first ray from starting at the
			// last despawn point.
			previousPosition = transform.position;
		}

        // Update is called once per frame
        void Update()
        {
			// Move object forward
			transform.Translate(new Vector3(0, 0, _velocity) * Time.deltaTime);
		}

		void FixedUpdate()
		{
			movementThisStep = transform.position - previousPosition;

			float movementSqrMagnitude = movementThisStep.sqrMagnitude;
			float movementMagnitude = Mathf.Sqrt(movementSqrMagnitude);

			RaycastHit hitRaycast;

			if (Physics.Raycast(previousPosition, movementThisStep, out hitRaycast, movementMagnitude, layerMask.value))
			{
				Debug.Log("HIT SOMETHING");
				//Get the point of contact
				transform.position = hitRaycast.point;
				PathologicalGames.PoolManager.Pools["BulletProjectile" + _weapon.UID].Despawn(transform);
			}

			previousPosition = transform.position;
		}

		/// <summary>
		/// Must be set before any hit, because the pool name is built from this weapon's UID.
		/// </summary>
		public void SetWeapon(WeaponBase weapon)
        {
			_weapon = weapon;
        }
	}
}
