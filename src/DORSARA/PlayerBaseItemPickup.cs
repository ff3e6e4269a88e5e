/*
 * Lets the player pick up a weapon on a use press. While enabled it listens to OnUsePressed, casts
 * for an item at its own position on the serialized layer, and hands a found weapon over through
 * the player's events before switching the animator to its armed layer.
 */
using UnityEngine;

namespace DORSARA
{
	public class PlayerBaseItemPickup : MonoBehaviour
	{

		PlayerBase _playerBase;
		Animator _animator;
		[SerializeField]
		private LayerMask _itemLayer;

		#region Setup
		void Awake()
		{
			_playerBase = GetComponent<PlayerBase>();
			_animator = GetComponent<Animator>();
		}

		void OnEnable()
		{
			if (_playerBase == null)
			{
				return;
			}

			_playerBase.Events.OnUsePressed += UsePressed;
		}



		void OnDisable()
		{
			if (_playerBase == null)
			{
				return;
			}

			_playerBase.Events.OnUsePressed -= UsePressed;
		}

		#endregion





		void UsePressed()
		{
			if (_playerBase.PlayerState == PlayerBase.State.Dead || _playerBase.PlayerState == PlayerBase.State.Freeze)
			{
				return;
			}

			WeaponBase weapon = Utilities.RayForItems(transform.position, 0.5f, _itemLayer);
			if (weapon != null)
			{
				// A weapon that is already held is left alone.
				if (weapon.IsPickedUp)
				{
					return;
				}

				// An enemy's dropped weapon becomes the player's: its reload draws on its own ammo.
				weapon.IsEnemyOwned = false;
				_playerBase.Events.EventOnChangedWeapon(weapon);
				_playerBase.Events.EventOnWeaponPickedUp();
				_animator.SetBool("EmptyHands", false);
				_animator.SetLayerWeight(2, 1);
			}
		}
	}
}
