/*
 * Reads one Rewired player's axes and buttons and pushes them into a PlayerBase, either as the
 * InputMove and InputAim vectors or as events on its Events object. Start has to run first, since
 * it binds the Rewired player by id and the PlayerBase. After that, Update writes the axes, and
 * ButtonUpdate or ButtonUpdateFreeze handles buttons, the freeze variant reading only reload.
 * ButtonInputs also drives slow motion: it lowers the player's TimeScale and drains
 * SlowmotionPower while the button is held, then restores both.
 */
using Rewired;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;


namespace DORSARA
{
	public class PlayerBaseInput
	{

		#region Settings
		private float _aimSpeed = 0.4f;
		private float _moveSpeed = 1;
		private float _slowmo = 0.025f;
		#endregion

		#region PrivateFields
		/// <summary>
		/// Only x and z are written, so stick Y lands on z and the vectors handed to the player lie
		/// flat.
		/// </summary>
		Vector3 _moveAxis;
		Vector3 _aimAxis;
		Player _playerController;
		PlayerBase _player;
		CalibrationMap _calibrationMap;
		AxisCalibration _axisCaliration;
		#endregion

		#region Properties

		public bool IsCoop { get; set;}
		#endregion
		public void Start(PlayerBase playerMain, int playerID)
		{
			_playerController = ReInput.players.GetPlayer(playerID);
			_player = playerMain;
		}

		private void Calibrate()
		{
			if (_playerController.controllers.Joysticks[0] == null) return;
			_calibrationMap = ((ControllerWithAxes)_playerController.controllers.Joysticks[0]).calibrationMap;

			_calibrationMap.Axes[2].sensitivityType = AxisSensitivityType.Curve;
			_calibrationMap.Axes[3].sensitivityType = AxisSensitivityType.Curve;

			_calibrationMap.Axes[2].sensitivity = 0.85f;
			_calibrationMap.Axes[3].sensitivity = 0.85f;

		}

		public void Update()
		{
			UpdateMoveAxis();
			UpdateAimAxis();
		}

		public void ButtonUpdateFreeze()
		{
			ButtonInputsFreeze();
		}
		public void ButtonUpdate()
		{
			ButtonInputs();
		}

		void UpdateMoveAxis()
		{
			// In Action state InputMove is not overwritten and keeps its last value.
			if (_player.PlayerState == PlayerBase.State.Action)
				return;

			_moveAxis.x = _playerController.GetAxis("MoveX") * _moveSpeed;
			_moveAxis.z = _playerController.GetAxis("MoveY") * _moveSpeed;

			_player.InputMove = _moveAxis;
		}

		void UpdateAimAxis()
		{
			_aimAxis.x = _playerController.GetAxis("AimX");
			_aimAxis.z = _playerController.GetAxis("AimY");
			_player.InputAim = _aimAxis;
		}

		void ButtonInputsFreeze()
		{
			if (_playerController.GetButtonDown("Reload") && _player != null)
			{
				_player.Events.EventOnReloadPressed();
			}
		}

		public void ButtonInputs()
		{

			// fire


			if (_player.AutoFire)
			{
				// With auto fire the event is raised on every call while the button is held;
				// otherwise only on the call where it goes down.
				if (_playerController.GetButton("Fire01") && _player != null)
				{
					_player.Events.EventOnFirePressed();
				}
			}
			else
			{
				if (_playerController.GetButtonDown("Fire01") && _player != null)
				{
					_player.Events.EventOnFirePressed();
				}
			}

			if (_playerController.GetButtonDown("Reload") && _player != null)
			{
				_player.Events.EventOnReloadPressed();
			}

			// use / pickup
			if (_playerController.GetButtonDown("Use") && _player != null)
			{
				_player.Events.EventOnUsePressed();
			}

			// A long Fire02 hold raises this event, and the same press has already raised the
			// second-fire event below on its down edge.
			if (_playerController.GetButtonLongPressDown("Fire02") && _player != null)
			{
				_player.Events.EventOnUsePressedLong();
			}


			// options
			if (_playerController.GetButtonDown("Options") && _player != null)
			{
				_player.Events.EventOnOptionsPressed();
			}


			// SlowMo
			if (_playerController.GetButtonDown("SlowMotion") && _player != null)
			{
				_player.Events.EventOnSlowmotionPressed();
			}

			// restart
			if (_playerController.GetButtonDown("Use") && _player != null && _player.PlayerState == PlayerBase.State.Dead)
			{
				// A Use press while dead has already raised the use event above in this same call.
				_player.Events.EventOnRestartPressed();
			}

			// special1
			if (_playerController.GetButtonDown("Fire02") && _player != null)
			{
				_player.Events.EventOnFireSecondPressedDown();
			}

			if (_playerController.GetButtonDown("Back") && _player != null)
			{
			}

			// Slow motion below is skipped in two player mode and when dead or frozen, leaving
			// time scale and power as they are.
			if (_player.IsTwoPlayer)
			{
				return;
			}

			if (_player.PlayerState == PlayerBase.State.Dead || _player.PlayerState == PlayerBase.State.Freeze)
			{
				return;
			}

			// Time scale falls 1.2 per second of Time.deltaTime until it is no longer above 0.2,
			// so from 1 it takes about 0.67 s, and the last step can dip below 0.2; power drains
			// at the deadzone constant times difficulty per second.
			if (_playerController.GetButton("SlowMotion") && _player.SlowmotionPower > 0)
			{
				GlobalGameStatistics.Instance.Stats.TimeSlowmotion += Time.unscaledDeltaTime;
				GlobalGameStatistics.Instance.TrophyCheckSlowmotion();

				if (_player.TimeScale > 0.2f)
				{
					_player.TimeScale -= (1.2f) * Time.deltaTime;
				}
				_player.SlowmotionPower -= (PlayerBaseCrosshair.PLAYERSETTING_deadzone * GlobalGameStatistics.Instance.GetDiffuculty()) * Time.deltaTime;
			}
			else
			{
				// Recovery is faster than the slow down: 6 per second, so from 0.2 it is back at
				// 1 in about 0.13 s; the last step stops at 1.
				if (_player.TimeScale < 1)
				{
					_player.TimeScale = Mathf.Min(_player.TimeScale + (6) * Time.deltaTime, 1);
				}

				// This branch also runs when the button is held with no power left; time scale
				// then still recovers, but power does not refill.
				if (!_playerController.GetButton("SlowMotion"))
					if (_player.SlowmotionPower < 1)
					{
						_player.SlowmotionPower += (PlayerBaseCrosshair.PLAYERSETTING_deadzone * 2) * Time.deltaTime;
					}
			}

			if (_player.SlowmotionPower > 1)
			{
				_player.SlowmotionPower = 1;
			}

		}

	}
}
