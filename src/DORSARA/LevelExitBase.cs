/*
 * Handles a level exit point. When the level is cleared, it fires inspector events, shows the exit
 * marker and starts accepting the exit button. A press inside the exit zone raises the global exit
 * event unless going home is turned off. ShowMarkerAtPosition puts an arrow on the exit when it is
 * visible on screen, or pins the arrow to the screen edge pointing toward it.
 */
using UnityEngine;
using UnityEngine.Events;
using Rewired;

namespace DORSARA
{
	public class LevelExitBase : MonoBehaviour
	{
		private bool _isInsideLeveExit;
		private bool _isLevelCleared;
		[SerializeField] private UnityEvent _onLevelCleared;
		[SerializeField] private UnityEvent _onExitLevelPressed;
		[SerializeField] private bool _dontGoHome;
		[SerializeField] private bool _dontShowExit;
		private UIExitLocation _exitLocationUi;
		private Player _playerController;
		private bool _showExitLocation;
		private Camera _mainCamera;

		private void Start()
		{
		}

		private void Update()
		{
		}

		private void ShowMarkerAtPosition(Vector3 pos)
		{
			var screenPos = _mainCamera.WorldToScreenPoint(pos);
			// Treated as visible only when in front of the camera and strictly inside the screen
			// rectangle.
			if (screenPos.z > 0 &&
			    screenPos.x > 0 && screenPos.x < Screen.width &&
			    screenPos.y > 0 && screenPos.y < Screen.height)
			{
				_exitLocationUi.arrow.transform.position = screenPos;
				_exitLocationUi.arrow.transform.rotation = Quaternion.Euler(0, 0, 0);
				_exitLocationUi.arrow_on.enabled = true;
				_exitLocationUi.arrow_off.enabled = false;
			}
			else
			{
				_exitLocationUi.arrow_on.enabled = false;
				_exitLocationUi.arrow_off.enabled = true;
				var screenCenter = new Vector3(Screen.width, Screen.height, 0) / 2;
				screenPos -= screenCenter;
				// A point behind the camera projects mirrored, so it is flipped about the centre.
				if (screenPos.z < 0)
					screenPos *= -1;

				// The direction from the screen centre is rotated by -90° so that 0 means straight
				// up, which is the rotation the arrow graphic uses.
				var angle = Mathf.Atan2(screenPos.y, screenPos.x);

				angle -= 90 * Mathf.Deg2Rad;
				var cos = Mathf.Cos(angle);
				var sin = Mathf.Sin(angle);
				screenPos = screenCenter + new Vector3(sin * 150, cos * 150, 0);
				// With angle shifted, m is the negated slope of the direction, and the lines below
				// intersect that ray with the screen border. For example, a target at 45° on a
				// 1920x1080 screen gives m = -1, a top-edge point (540, 540) from the centre, a
				// final position of (1500, 1080) and a rotation of -45°.
				var m = cos / sin;

				var screenBounds = screenCenter * 1f;

				if (cos > 0)
				{
					screenPos = new Vector3(-screenBounds.y / m, screenCenter.y, 0);
				}
				else
				{
					screenPos = new Vector3(screenBounds.y / m, -screenCenter.y, 0);
				}

				// If the top or bottom hit lies beyond the half-width, the ray leaves through a
				// side edge instead, so it is recomputed there.
				if (screenPos.x > screenBounds.x)
				{
					screenPos = new Vector3(screenBounds.x, -screenBounds.x * m, 0);
				}
				else if (screenPos.x < -screenBounds.x)
				{
					screenPos = new Vector3(-screenBounds.x, screenBounds.x * m, 0);
				}

				screenPos += screenCenter;
				_exitLocationUi.arrow.transform.position = screenPos;
				_exitLocationUi.arrow.transform.rotation = Quaternion.Euler(0, 0, angle * Mathf.Rad2Deg);
			}
		}

		private void EventOnButtonPressed()
		{
			if (!_isLevelCleared)
				return;
			if (_isInsideLeveExit)
			{
				if (!_dontGoHome)
				{
					_onExitLevelPressed.Invoke();
					GlobalEventsBase.Instance.EventOnLevelExitPressed();
					_showExitLocation = false;
					_exitLocationUi._CanvasGroupLocation.alpha = 0;
				}
			}
		}

		/// <summary>
		/// _isLevelCleared is set only after the _dontShowExit check, so with _dontShowExit on,
		/// EventOnButtonPressed keeps returning early.
		/// </summary>
		private void EventOnLevelCleared()
		{
			_onLevelCleared.Invoke();
			if (_dontShowExit)
				return;
			_showExitLocation = true;
			_exitLocationUi._CanvasGroupLocation.alpha = 1;
			_isLevelCleared = true;
		}
	}
}
