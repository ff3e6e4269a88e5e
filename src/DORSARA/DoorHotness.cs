/*
 * Starts a 10-second timer whenever anything enters its trigger, and each frame copies the timer's
 * remaining time and running state into read-only fields. TimeSincePlayerPassedThrough returns
 * that remaining time.
 */
using BitStrap;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace DORSARA
{
	public class DoorHotness : MonoBehaviour
	{
		//DEBUG
		[ReadOnly]
		public float remainingTime;
		[ReadOnly]
		public bool isRunning;

		float _timeSincePass = 0;
		public Timer timer = new Timer(10);

		public float TimeSincePlayerPassedThrough
		{
			get { return remainingTime; }
		}

		void OnTriggerEnter(Collider other)
		{
			// Each entry calls Start again on the same timer.
			timer.Start();
		}

		void Awake()
		{
			timer.onTimer.Register(OnTimer);
		}

		void OnTimer()
		{

		}

		void Update()
		{
			timer.OnUpdate();
			remainingTime = timer.RemainingTime;
			isRunning = timer.IsRunning;
		}
	}
}
