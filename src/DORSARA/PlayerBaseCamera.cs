/*
 * Builds and drives the top-down Cinemachine camera for the player. Awake creates a virtual camera
 * 20 units above the player, looking straight down and following a target group made of the player
 * and a blend point. LateUpdate moves that point to the crosshair target, or to boss offsets, so
 * the framing sits between the player and where they aim. Each shot tweens the camera noise
 * amplitude to make a shake. On the death event that needs a restart, a closer camera with higher
 * priority takes over, and from then on _noise refers to that camera's noise.
 */
using Cinemachine;
using DG.Tweening;
using UnityEngine;

namespace DORSARA
{
	public class PlayerBaseCamera : MonoBehaviour
	{
		[SerializeField] private NoiseSettings _noiseSettings;

		private PlayerBase _playerBase;
		private Transform _cameraBlendTransform;

		private CinemachineTargetGroup targetGroupCamera;

		private CinemachineBasicMultiChannelPerlin _noise;

		public float CameraVectorX;
		public float CameraVectorY;

		public bool IsBossCamera;
		public bool IsBossLevel;

		/// <summary>
		/// Unity runs Awake before OnEnable, so _playerBase is already set on the first
		/// subscription. The guard skips subscribing if no PlayerBase was found.
		/// </summary>
		private void OnEnable()
		{
			if (_playerBase == null)
				return;

			_playerBase.Events.OnWeaponIsFired += OnWeaponFired;
			GlobalEventsBase.Instance.OnLevelExitPressed += OnLevelExitPressed;
			GlobalEventsBase.Instance.OnPlayerDiedAndNeedRestart += OnPlayerDied;
		}

		private void OnPlayerDied()
		{
			var vCamDeath = new GameObject("VirtualCameraDeath").AddComponent<CinemachineVirtualCamera>();
			vCamDeath.transform.position = new Vector3(_playerBase.transform.position.x, 7, _playerBase.transform.position.z);
			vCamDeath.transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
			// Priority 20 beats the main camera's 10, so Cinemachine switches to this view at
			// height 7.
			vCamDeath.m_Priority = 20;
			vCamDeath.m_Lens.FieldOfView = 30;

			var framingTransposerDeath = vCamDeath.AddCinemachineComponent<CinemachineFramingTransposer>();
			framingTransposerDeath.m_XDamping = 0.6f;
			framingTransposerDeath.m_YDamping = 0.6f;
			framingTransposerDeath.m_ZDamping = 0.6f;

			framingTransposerDeath.m_CameraDistance = 3;
			framingTransposerDeath.m_AdjustmentMode = CinemachineFramingTransposer.AdjustmentMode.ZoomOnly;

			framingTransposerDeath.m_MinimumFOV = 25;
			framingTransposerDeath.m_MaximumFOV = 30;


			// Reassigning _noise sends later shakes and the exit-time silencing to the death
			// camera.
			_noise = vCamDeath.AddCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
			_noise.m_NoiseProfile = _noiseSettings;
		}

		private void OnLevelExitPressed()
		{
			_noise.m_AmplitudeGain = 0;
		}

		private void OnDisable()
		{
			if (_playerBase == null)
				return;

			_playerBase.Events.OnWeaponIsFired -= OnWeaponFired;
			GlobalEventsBase.Instance.OnLevelExitPressed -= OnLevelExitPressed;
			GlobalEventsBase.Instance.OnPlayerDiedAndNeedRestart -= OnPlayerDied;
		}

		public void OnBossReachedEndWaypoint()
		{
			IsBossCamera = false;
			// IsBossCamera was just cleared, so the player's weight always becomes 1 and the
			// player rejoins the framing.
			targetGroupCamera.m_Targets[0].weight = !IsBossCamera ? 1f : 0f;
		}

		private void OnWeaponFired()
		{
			// With the software mouse, the amplitude spikes to 1.5 and settles at 1, a lasting
			// idle shake. With the hardware mouse, it spikes to 0.5 and returns to 0, matching the
			// zero amplitude Start sets.
			if (!_playerBase.IsHardwareMouse)
				BlendInOut(1.5f, 1f, 0.1f, 0.1f);
			else
				BlendInOut(0.5f, 0.0f, 0.1f, 0.1f);
		}

		private void BlendInOut(float StartValue, float EndValue, float timeIn, float timeOut)
		{
			// Two tweens run in sequence: the amplitude eases to StartValue over timeIn, then to
			// EndValue over timeOut.
			Sequence s = DOTween.Sequence();
			s.Append(DOTween.To(() => _noise.m_AmplitudeGain, x => _noise.m_AmplitudeGain = x, StartValue, timeIn));
			s.Append(DOTween.To(() => _noise.m_AmplitudeGain, x => _noise.m_AmplitudeGain = x, EndValue, timeOut));
		}

		private void Start()
		{
			if (_playerBase.IsHardwareMouse)
				_noise.m_AmplitudeGain = 0f;

			// The enemy manager's boss flag follows IsBossCamera as it stands when the level
			// starts.
			GlobalEnemyManager.Instance.IsBossLevel = IsBossCamera;
		}

		private void Awake()
		{
			_playerBase = GetComponent<PlayerBase>();

			var vCam = new GameObject("VirtualCamera").AddComponent<CinemachineVirtualCamera>();
			vCam.transform.position = new Vector3(_playerBase.transform.position.x, 20, _playerBase.transform.position.z);
			vCam.transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));

			_cameraBlendTransform = new GameObject("CameraBlend").GetComponent<Transform>();

			//Camera Lens
			vCam.m_Priority = 10;
			vCam.m_Lens.FieldOfView = 30;

			//Camera Movvable Area
			var framingTransposer = vCam.AddCinemachineComponent<CinemachineFramingTransposer>();
			framingTransposer.m_XDamping = 0.6f;
			framingTransposer.m_YDamping = 0.6f;
			framingTransposer.m_ZDamping = 0.6f;

			framingTransposer.m_CameraDistance = 20;

			//Camera Target Group
			targetGroupCamera = new GameObject("TargetGroup").AddComponent<CinemachineTargetGroup>();
			// Slot 0 holds the player, weighted 0 in boss mode. Slot 1 holds the blend point,
			// always weighted 1. Normally the camera therefore follows a point between the player
			// and their aim.
			targetGroupCamera.m_Targets = new CinemachineTargetGroup.Target[2];

			targetGroupCamera.m_Targets[0].target = _playerBase.transform;
			targetGroupCamera.m_Targets[0].radius = 2;
			targetGroupCamera.m_Targets[0].weight = !IsBossCamera ? 1f : 0f;

			targetGroupCamera.m_Targets[1].target = _cameraBlendTransform;
			targetGroupCamera.m_Targets[1].radius = 2;
			targetGroupCamera.m_Targets[1].weight = 1f;

			framingTransposer.m_GroupFramingMode = CinemachineFramingTransposer.FramingMode.None;
			framingTransposer.m_AdjustmentMode = CinemachineFramingTransposer.AdjustmentMode.ZoomOnly;

			framingTransposer.m_MinimumFOV = 25;
			framingTransposer.m_MaximumFOV = 30;

			_noise = vCam.AddCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
			_noise.m_NoiseProfile = _noiseSettings;

			vCam.m_Follow = targetGroupCamera.transform;
		}

		private void LateUpdate()
		{
			// In boss mode, x is CameraVectorX as an absolute coordinate and z is offset from the
			// player. With the player at z 10, CameraVectorX 3 and CameraVectorY 5, the point is
			// (3, player y, 15).
			_cameraBlendTransform.position = IsBossCamera
				? new Vector3(CameraVectorX, _playerBase.transform.position.y,
					_playerBase.transform.position.z + CameraVectorY)
				: _playerBase.CrossHairPositionTarget;
		}
	}
}
