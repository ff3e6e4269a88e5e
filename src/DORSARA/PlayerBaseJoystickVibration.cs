/*
 * Rumbles the player's Rewired controller each time the PlayerBase on this object reports a fired
 * weapon, but only while the last used input is a controller; motor index, level and duration come
 * from the public fields.
 */
using Rewired;
using UnityEngine;

namespace DORSARA
{
	public class PlayerBaseJoystickVibration : MonoBehaviour
	{

		private Player _playerController;
		public int motorIndex;
		public float motorLevel = 1;
		public float duration = 2;

		#region Setup
		void OnEnable()
		{
			GetComponent<PlayerBase>().Events.OnWeaponIsFired += new PlayerEvents.EventHandler(OnWeaponIsFired);
		}

		void OnDisable()
		{
			GetComponent<PlayerBase>().Events.OnWeaponIsFired -= new PlayerEvents.EventHandler(OnWeaponIsFired);
		}
		void Start()
		{
			_playerController = ReInput.players.GetPlayer(GetComponent<PlayerBase>().PlayerId);
		}
		#endregion

		void OnWeaponIsFired()
		{
			if (GlobalGameEventsBase.Instance.LastUsedController == GlobalGameEventsBase.LastController.Controller)
			{
				_playerController.SetVibration(motorIndex, motorLevel, duration);
			}
		}
	}
}
