/*
 * Stages end-of-round cameras from global events. It remembers the last enemy to die; when all
 * enemies are dead it spawns a top-down virtual camera over that enemy and fades in a depth of
 * field volume. It then slows and freezes the player and raises the level exit after five real
 * seconds. When the player dies and needs a restart, it plays the death sound and half a real
 * second later spawns a camera above the player's recorded kill position, with a second volume at
 * full weight.
 */
using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace DORSARA
{
	public class PlayerBaseKillCam : MonoBehaviour
	{

		public CinemachineVirtualCamera VCam;
		CinemachineVirtualCamera VirtualCamera;
		public PlayerBase PlayerBase;
		[SerializeField] PostProcessVolume _postFXDepthOfField;
		[SerializeField] PostProcessVolume _postFXDepthOfFieldPlayer;
		PostProcessVolume _chromaticPostProcessVolume;
		[SerializeField] Transform _followObject;
		[SerializeField] AudioSource _deathSound;

		#region Setup
		void OnEnable()
		{
			GlobalEventsBase.Instance.OnEnemyDied += OnEnemyDied;
			GlobalEventsBase.Instance.OnPlayerDiedAndNeedRestart += OnPlayerDied;
			GlobalEventsBase.Instance.OnAllEnemiesDead += OnAllEnemiesDead;
		}

		/// <summary>
		/// Overwritten by every enemy death, so when OnAllEnemiesDead runs it holds the last one to
		/// die.
		/// </summary>
		Transform _lastEnemy;

		void OnEnemyDied(Transform enemy)
		{
			_lastEnemy = enemy;
		}

		void OnDisable()
		{
			GlobalEventsBase.Instance.OnEnemyDied -= OnEnemyDied;
			GlobalEventsBase.Instance.OnPlayerDiedAndNeedRestart -= OnPlayerDied;
			GlobalEventsBase.Instance.OnAllEnemiesDead -= OnAllEnemiesDead;
		}


		#endregion

		IEnumerator KillCamPlayer()
		{
			_deathSound.Play();

			// A realtime wait keeps counting even when the time scale is near zero.
			yield return new WaitForSecondsRealtime(0.5f);
			CinemachineVirtualCamera VirtualCamera = Instantiate(VCam, Vector3.zero, Quaternion.identity);
			PostProcessVolume _chromaticPostProcessVolume = Instantiate(_postFXDepthOfFieldPlayer, Vector3.zero, Quaternion.identity);
			GetComponent<PlayerBaseHUD>().HideHUDFast();
			// Pitch 90 looks straight down, with the camera 3 units above the kill point.
			VirtualCamera.transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
			VirtualCamera.transform.position = new Vector3(PlayerBase.EnemyKillPosition.x, 3, PlayerBase.EnemyKillPosition.z);
			VirtualCamera.LookAt = _followObject;
			VirtualCamera.enabled = true;
			_chromaticPostProcessVolume.weight = 1;
		}

		void OnPlayerDied()
		{
			StartCoroutine(KillCamPlayer());
		}

		PostProcessVolume _postProcessEnemy;
		CinemachineVirtualCamera _enemyCamera;
		void OnAllEnemiesDead()
		{
			_postProcessEnemy = Instantiate(_postFXDepthOfField, Vector3.zero, Quaternion.identity);
			_enemyCamera = Instantiate(VCam, Vector3.zero, Quaternion.identity);
			GetComponent<PlayerBaseHUD>().HideHUDFast();
			_enemyCamera.transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
			_enemyCamera.transform.position = new Vector3(_lastEnemy.position.x, 20, _lastEnemy.position.z);
			_enemyCamera.LookAt = _lastEnemy;
			_enemyCamera.Follow = _lastEnemy;
			_enemyCamera.enabled = true;
			PlayerBase.IsLevelDone = true;
			PlayerBase.TimeScale = 0.05f;
			PlayerBase.PlayerState = DORSARA.PlayerBase.State.Freeze;

			_deathSound.Play();

			// SetUpdate(true) runs the one second weight fade on unscaled time, so it ignores
			// Time.timeScale.
			DOTween.To(() => _postProcessEnemy.weight, x => _postProcessEnemy.weight = x, 1, 1).SetUpdate(true);
			StartCoroutine(DelayedRestartMenu());
		}

		IEnumerator DelayedRestartMenu()
		{
			yield return new WaitForSecondsRealtime(5);
			GlobalEventsBase.Instance.EventOnLevelExitPressed();

		}
	}
}
