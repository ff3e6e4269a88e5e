/*
 * Toggles pause for the PlayerBase held by GlobalEnemyManager each time its options event fires.
 * Pausing stores the player's state and TimeScale, sets Freeze and both time scales to 0, and
 * raises the paused event; a later call while frozen restores them and raises the resumed event.
 */
using UnityEngine;

namespace DORSARA
{
	public class PlayerBasePauseMenu : MonoBehaviour
	{

		[SerializeField] GameObject _pauseMenuPrefab;
		private PlayerBase.State _playerState;
		private GameObject _pauseMenu;
		private float _savedTimeScale;
		public bool dontShowPauseMenu;

		void OnEnable()
		{
			GlobalEnemyManager.Instance.PlayerBase.Events.OnOptionsPressed += OnPausePressed;
		}

		private void Awake()
		{
		}

		void OnPausePressed()
		{
			PauseGame(dontShowPauseMenu);
		}

		void OnDisable()
		{

			GlobalEnemyManager.Instance.PlayerBase.Events.OnOptionsPressed -= OnPausePressed;
		}

		/// <summary>
		/// The menu is made only when dontShowMenu is false.
		/// </summary>
		public void PauseGame(bool dontShowMenu)
		{
			if (!GlobalEnemyManager.Instance.PlayerBase.isPlaying)
				return;


			// Pausing is allowed only from Action or Alive; the state and time scale are stored so
			// resume can restore them.
			if (GlobalEnemyManager.Instance.PlayerBase.PlayerState == PlayerBase.State.Action || GlobalEnemyManager.Instance.PlayerBase.PlayerState == PlayerBase.State.Alive)
			{
				if (!dontShowMenu)
					_pauseMenu = Instantiate(_pauseMenuPrefab);
				_playerState = GlobalEnemyManager.Instance.PlayerBase.PlayerState;
				GlobalEnemyManager.Instance.PlayerBase.PlayerState = DORSARA.PlayerBase.State.Freeze;
				_savedTimeScale = GlobalEnemyManager.Instance.PlayerBase.TimeScale;
				GlobalEnemyManager.Instance.PlayerBase.TimeScale = 0;
				Time.timeScale = 0;
				GlobalEventsBase.Instance.EventOnOnGamePaused();
			}
			else if (GlobalEnemyManager.Instance.PlayerBase.PlayerState == PlayerBase.State.Freeze)
			{
				// Any Freeze state counts as paused here, and it gets back whatever state and
				// scale the last pause stored.
				if (!dontShowMenu)
					Destroy(_pauseMenu);
				GlobalEnemyManager.Instance.PlayerBase.PlayerState = _playerState;
				GlobalEnemyManager.Instance.PlayerBase.TimeScale = _savedTimeScale;
				// Time.timeScale is restored from the player's saved TimeScale, not from its own
				// value before pausing.
				Time.timeScale = _savedTimeScale;
				GlobalEventsBase.Instance.EventOnGameResumed();
			}
		}
	}
}
