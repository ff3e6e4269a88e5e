/*
 * Runs the player's post-processing volumes. In single player, Awake spawns chromatic and gamma
 * volumes, with gamma set from the saved brightness setting. Start then spawns a fade-to-black
 * volume and tweens it to 0 over a second, raising the fade-out-done event when it finishes. A
 * pause spawns a full-weight depth of field volume that resume destroys, and each frame the
 * chromatic weight rises as TimeScale falls. In two player mode the chromatic, gamma and fade
 * volumes are not made, and the methods using them return early.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace DORSARA
{
	public class PlayerBasePostFx : MonoBehaviour
	{

		[SerializeField] PostProcessVolume _postFxDeath;
		[SerializeField] PostProcessVolume _postFxFadeBlack;
		[SerializeField] PostProcessVolume _postFXDepthOfField;
		[SerializeField] PostProcessVolume _postFXChromatic;
		[SerializeField] PostProcessVolume _postFXGamma;
		PlayerBase _playerBase;
		GameObject _pauseBlur;
		PostProcessVolume _fadeOutPostProcessVolume;
		PostProcessVolume _chromaticPostProcessVolume;
		PostProcessVolume _gammaPostProcessVolume;


		#region Setup

		void Awake()
		{
			_playerBase = GetComponent<PlayerBase>();

			if (_playerBase.IsTwoPlayer)
			{
				return;
			}

			InstantiateChromatic();
		}

		void OnEnable()
		{
			_playerBase.Events.OnStartFadeFromBlack += OnStartFadeFromBlack;
			GlobalEventsBase.Instance.OnLevelExitPressed += OnLevelExitPressed;
			GlobalEventsBase.Instance.OnGamePaused += OnGamePaused;
			GlobalEventsBase.Instance.OnGameResumed += OnGameResumed;
		}

		void OnGameResumed()
		{
			// Gamma goes back to the saved brightness setting when the game resumes; two player
			// mode has no gamma volume.
			if (!_playerBase.IsTwoPlayer)
				_gammaPostProcessVolume.weight = GlobalGameStatistics.Instance._playerData.SETTINGGammaBrightness;
			Destroy(_pauseBlur);
		}

		void OnGamePaused()
		{
			var vol = Instantiate(_postFXDepthOfField, Vector3.zero, Quaternion.identity);
			vol.weight = 1;
			// The GameObject is kept so OnGameResumed can destroy the whole volume.
			_pauseBlur = vol.gameObject;
		}

		void OnLevelExitPressed()
		{

		}

		void OnDisable()
		{
			_playerBase.Events.OnStartFadeFromBlack -= OnStartFadeFromBlack;
			GlobalEventsBase.Instance.OnLevelExitPressed -= OnLevelExitPressed;
			GlobalEventsBase.Instance.OnGamePaused -= OnGamePaused;
			GlobalEventsBase.Instance.OnGameResumed -= OnGameResumed;
		}

		void OnStartFadeFromBlack()
		{
			if (_playerBase.IsTwoPlayer)
			{
				return;
			}
			StartFadeOut();
		}

		void Start()
		{

			if (_playerBase.IsTwoPlayer)
			{
				return;
			}
			InstantiateFadeBlack();
		}

		#endregion

		void InstantiateChromatic()
		{
			_chromaticPostProcessVolume = Instantiate(_postFXChromatic, Vector3.zero, Quaternion.identity);
			_gammaPostProcessVolume = Instantiate(_postFXGamma, Vector3.zero, Quaternion.identity);
			_gammaPostProcessVolume.weight = GlobalGameStatistics.Instance._playerData.SETTINGGammaBrightness;
		}

		void SetDepthOfFieldEffect()
		{
			var depthOfFieldVolume = Instantiate(_postFXDepthOfField, Vector3.zero, Quaternion.identity);
			// SetUpdate(true) keeps the four second fade running on unscaled time, even at
			// Time.timeScale 0.
			DOTween.To(() => depthOfFieldVolume.weight, x => depthOfFieldVolume.weight = x, 1, 4).SetUpdate(true);
		}

		public void SetDeathPostEffect()
		{
			var prefabPostDeath = Instantiate(_postFxDeath, Vector3.zero, Quaternion.identity);
			DOTween.To(() => prefabPostDeath.weight, x => prefabPostDeath.weight = x, 1, 2).SetUpdate(true);
		}

		//fadeout black
		void InstantiateFadeBlack()
		{
			_fadeOutPostProcessVolume = Instantiate(_postFxFadeBlack, Vector3.zero, Quaternion.identity);
			StartFadeOut();
		}

		void StartFadeOut()
		{
			// This tween has no SetUpdate(true), so it follows Time.timeScale and does not advance
			// at scale 0.
			DOTween.To(() => _fadeOutPostProcessVolume.weight, x => _fadeOutPostProcessVolume.weight = x, 0, 1)
	.OnComplete(OnFadeCompleted);
		}

		void OnFadeCompleted()
		{
			_playerBase.Events.EventOnLevelStartFadeOutDone();
		}

		public float PixelFade = 0;
		void Update()
		{
			if (_playerBase.IsTwoPlayer)
			{
				return;
			}
			// Lerp clamps TimeScale to 0..1: at 1 the weight is 0, at 0.2 it is 0.8, and at 0.05
			// it is 0.95.
			_chromaticPostProcessVolume.weight = Mathf.Lerp(1, 0, _playerBase.TimeScale);
		}
	}
}
