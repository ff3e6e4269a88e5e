/*
 * Turns the player about the vertical axis toward PlayerBase's crosshair, easing a fraction
 * _lookAtSmooth of the way each frame. SetLookAtSmooth, which PlayerBase calls on non-weapon
 * levels, sets that fraction to 1 so the player turns fully at once.
 */
using UnityEngine;

namespace DORSARA
{
	[RequireComponent(typeof(PlayerBase))]
	public class PlayerBaseAiming : MonoBehaviour
	{
		private PlayerBase _playerBase;

		[Range(0.0f, 1.0f)]
		[SerializeField]
		private float _lookAtSmooth = 0.05f;

		public void SetLookAtSmooth()
		{
			_lookAtSmooth = 1.0f;
		}

		private void Start()
		{
			_playerBase = GetComponent<PlayerBase>();

			transform.rotation = LookAtCrosshair(transform.position + transform.forward);
		}

		private Quaternion LookAtCrosshair(Vector3 target)
		{
			Vector3 lookAt = target - transform.position;
			lookAt = lookAt.normalized;
			// Height is dropped after normalizing, so only the horizontal heading counts. A target
			// straight above or below gives a zero vector, and identity is returned.
			lookAt.y = 0.0f;

			if (lookAt != Vector3.zero)
				return Quaternion.LookRotation(lookAt);

			return Quaternion.identity;
		}

		private void Update()
		{
			if (!_playerBase.CanPlayerRotate)
				return;

			var targetRotation = LookAtCrosshair(_playerBase.CrosshairPosition);

			// A frozen player keeps its facing. The Slerp fraction is applied per frame, not per
			// second.
			if (_playerBase.PlayerState == PlayerBase.State.Freeze)
				return;

			transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, _lookAtSmooth);
		}
	}
}
