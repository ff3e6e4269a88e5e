/*
 * Event hub for level flow: one scene instance is published through the static Instance in Awake,
 * and in the same step it looks up the scene's EventSystem by type. Components subscribe to the
 * public events and call the matching EventOn method to raise one. Each raise method checks for
 * subscribers first, so raising with none attached does nothing. Handlers run synchronously in
 * subscription order on the caller's stack, and an exception in one handler stops the ones after
 * it and reaches the caller.
 */
using System;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DORSARA
{
	public class GlobalEventsBase : MonoBehaviour
	{
		public static GlobalEventsBase Instance;

		/// <summary>
		/// Serialized, but Awake overwrites it with whatever FindObjectOfType returns, which is
		/// null when the scene has no EventSystem.
		/// </summary>
		[SerializeField] private EventSystem _eventSystem;

		public EventSystem EventSystem
		{
			get { return _eventSystem; }
		}

		public delegate void EventHandler();

		public delegate void EventHandlerTransform(Transform transform);

		public event EventHandlerTransform OnEnemyDied;

		public event EventHandler OnAllEnemiesDead;

		public event EventHandler OnLevelExitPressed;

		public event EventHandler OnPlayerDiedAndNeedRestart;

		public event EventHandler OnLevelContinuePressed;

		public event EventHandler OnLevelRestartPressed;

		public event EventHandler OnLevelGameStarted;

		public event EventHandler OnGamePaused;

		public event EventHandler OnGameResumed;

		public event EventHandler OnBossReachedEndWaypoint;

		/// <summary>
		/// Carries the Rewired controller and player whose input changed, so subscribers can switch
		/// prompts or layouts.
		/// </summary>
		public delegate void EventHandlerController(Controller controller, Player player);

		public event EventHandlerController OnControllerInputChanged;

		private void Awake()
		{
			Instance = this;
			_eventSystem = (EventSystem) FindObjectOfType(typeof(EventSystem));
		}

		/// <summary>
		/// Passes the Transform on to subscribers unchanged, so a listener can act at the place
		/// where the enemy died.
		/// </summary>
		public void EventOnEnemyDied(Transform pos)
		{
			if (OnEnemyDied != null)
				OnEnemyDied.Invoke(pos);
		}

		public void EventOnAllEnemiesDead()
		{
			if (OnAllEnemiesDead != null)
				OnAllEnemiesDead.Invoke();
		}

		public void EventOnLevelExitPressed()
		{
			if (OnLevelExitPressed != null)
				OnLevelExitPressed.Invoke();
		}

		public void EventOnLevelContinuePressed()
		{
			if (OnLevelContinuePressed != null)
				OnLevelContinuePressed.Invoke();
		}

		public void EventOnLevelRestartPressed()
		{
			if (OnLevelRestartPressed != null)
				OnLevelRestartPressed.Invoke();
		}

		public void EventOnPlayerDiedAndNeedRestart()
		{
			if (OnPlayerDiedAndNeedRestart != null)
				OnPlayerDiedAndNeedRestart.Invoke();
		}

		public void EventOnLevelGameStarted()
		{
			if (OnLevelGameStarted != null)
				OnLevelGameStarted.Invoke();
		}

		public void EventOnOnGamePaused()
		{
			if (OnGamePaused != null)
				OnGamePaused.Invoke();
		}

		public void EventOnGameResumed()
		{
			if (OnGameResumed != null)
				OnGameResumed.Invoke();
		}

		public void EventOnBossReachedEndWaypoint()
		{
			if (OnBossReachedEndWaypoint != null)
				OnBossReachedEndWaypoint.Invoke();
		}

		public void EventOnControllerInputChanged(Controller controller, Player player)
		{
			if (OnControllerInputChanged != null)
				OnControllerInputChanged.Invoke(controller, player);
		}
	}
}
