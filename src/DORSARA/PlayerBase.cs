/*
 * Central player component that holds the shared state other components read and write: the player
 * state, inputs, crosshair, weapons, time scale and slow-motion power. Awake registers the player
 * with the enemy manager and reads the stored mouse mode. Start hands the player to its input and
 * slow-motion helpers, picks the opening state and time scale, and links the animator's reload
 * behaviours back to it. OnEnable and OnDisable attach and detach handlers for death, level exit,
 * enemy kills, level start and level completion. Each frame, Update drives input, button handling
 * and slow motion, then ties the audio mixer's filters and pitch to Time.timeScale.
 */
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.Audio;

namespace DORSARA
{
	[RequireComponent(typeof(Animator))]
	public class PlayerBase : MonoBehaviour
	{
		//public fields and properties
		public readonly PlayerEvents Events = new PlayerEvents();

		public bool IsHardwareMouse { set; get; }

		public Transform PlayerTransform
		{
			get { return transform; }
		}

		/// <summary>
		/// This is the midpoint between the player and the crosshair. With the player at (0,0,0)
		/// and the crosshair at (4,0,2), it gives (2,0,1).
		/// </summary>
		public Vector3 CameraAimTarget
		{
			get { return Vector3.Lerp(transform.position, _crossHairPosition, 0.5f); }
		}

		public enum State
		{
			Alive,
			Dead,
			Cutscene,
			Action,
			Freeze
		}

		public State PlayerState
		{
			get { return _playerState; }
			set { _playerState = value; }
		}

		public int PlayerId
		{
			get { return _playerId; }
			set { _playerId = value; }
		}

		public float TimeScale
		{
			get { return _timeScale; }
			set { _timeScale = value; }
		}

		public Vector3 CrosshairPosition
		{
			get { return _crossHairPosition; }
			set { _crossHairPosition = value; }
		}

		public Vector3 CrosshairPositionAIM { get; set; }

		public bool CanPlayerRotate
		{
			get { return _canPlayerRotate; }
			set { _canPlayerRotate = value; }
		}

		public Vector3 InputMove
		{
			get { return _inputMove; }
			set { _inputMove = value; }
		}

		public Vector3 InputAim
		{
			get { return _inputAim; }
			set { _inputAim = value; }
		}

		public bool AutoFire
		{
			get { return _autofire; }
			set { _autofire = value; }
		}

		public float SlowmotionPower
		{
			get { return _slowmotionPower; }
			set { _slowmotionPower = value; }
		}

		public WeaponBase WeaponMain
		{
			get { return _weaponMain; }
			set { _weaponMain = value; }
		}

		public WeaponBase WeaponSecondary
		{
			get { return _weaponSecondary; }
			set { _weaponSecondary = value; }
		}

		public bool IsAttacking
		{
			get { return _isAttacking; }
			set { _isAttacking = value; }
		}

		public bool IsReloading
		{
			get { return _isReloading; }

			// Every assignment raises an event, even when the value does not change: true raises
			// reload started and false raises reload ended.
			set
			{
				_isReloading = value;

				if (value)
				{
					Events.EventOnReloadStarted();
				}
				else
				{
					Events.EventOnReloadEnded();
				}
			}
		}

		public bool isPlaying;
		public bool IsLevelDone;

		public Vector3 CrossHairPositionTarget;

		//Input For Developer Keys
		public bool IsUsingMouseControl;
		[SerializeField] private int _playerId = 0;

		public Material BloodMaterial;
		public SkinnedMeshRenderer _meshRenderer;


		private LevelMusic _leveMusic;

		private State _playerState;
		private float _timeScale;

		private bool _autofire;
		private float _slowmotionPower;

		private bool _isAttacking;
		private bool _isReloading;
		public bool IsNonWeaponLevel;
		public bool IsTwoPlayer;
		public Vector3 EnemyKillPosition;

		//Aiming in levels!
		private Vector3 _crossHairPosition = Vector3.zero;

		//Rotation Input
		private bool _canPlayerRotate = true;

		private Vector3 _inputMove = Vector3.zero;
		private Vector3 _inputAim = Vector3.zero;

		//Private fields and properties
		private readonly PlayerBaseInput _playerInput = new PlayerBaseInput();
		private readonly PlayerBaseSlowmotion _playerSlowmotion = new PlayerBaseSlowmotion();

		private PlayerBaseReloadBehavior[] _animReloadBehaviours;
		private Animator _animator;

		private WeaponBase _weaponMain;
		private WeaponBase _weaponSecondary;

		//Sounds
		public AudioMixer MasterMix;
		private bool _enterSlowmotion;

		//Level Difficulty
		[Range(0.2f, 2f)]
		public float Difficulty = 1;

		private string _sfxSlowMotion = "SFX_SlowMotion";


		private void Awake()
		{
			_animator = GetComponent<Animator>();

			// The crosshair starts on the player, so aiming has a defined target before any input
			// arrives.
			_crossHairPosition = transform.position;
			GlobalEnemyManager.Instance.RegisterPlayer(this);
			GlobalGameStatistics.Instance._playerData.SETTINGDifficulty = Difficulty;
			// The options store the mouse mode (default 1); mode 2 is the hardware cursor.
			var mouseMode = PlayerPrefs.GetInt("MouseMode", 1);

			// Any stored value other than 2, including the default of 1, selects the software
			// cursor.
			if (mouseMode != 2)
				IsHardwareMouse = false;
			else
				IsHardwareMouse = true;
		}

		private void Start()
		{ 
			_playerInput.Start(this, _playerId);
			_playerSlowmotion.Start(this);


			// The player stays frozen until a weapon is chosen when the level asks for a selection
			// or no weapon was chosen before. Otherwise play starts at once at a time scale of
			// 0.2.
			if (GameManager.Instance.SelectWeaponOnLevelLoad || GameManager.Instance.LastSelectedWeapon == null)
			{
				_playerState = State.Freeze;
			}
			else
			{
				Time.timeScale = 0.2f;
				TimeScale = 0.2f;
				_playerState = State.Alive;
			}

			// The blocks below override the time scale set above. The two-player block runs last,
			// so on a two-player level the result is always 0.35 and Alive.
			if (IsNonWeaponLevel)
			{
				Time.timeScale = 0.2f;
				TimeScale = 0.2f;

				_animator.SetBool("EmptyHands", true);
				_animator.SetLayerWeight(2, 0);

				GetComponent<FullBodyBipedIK>().enabled = false;
				GetComponent<PlayerBaseAiming>().SetLookAtSmooth();
			}

			if (IsTwoPlayer)
			{
				Time.timeScale = 0.35f;
				TimeScale = 0.35f;
				_playerState = State.Alive;
			}

			//Reload Animation
			_animReloadBehaviours = _animator.GetBehaviours<PlayerBaseReloadBehavior>();

			foreach (var reloadBehavior in _animReloadBehaviours)
				reloadBehavior.Player = this;
		}

		private void OnEnable()
		{
			// Each handler added here is removed in OnDisable with the same method, so the
			// subscriptions stay balanced across enable cycles.
			Events.OnDied += PlayerDied;
			GlobalEventsBase.Instance.OnLevelExitPressed += FreezePlayer;
			GlobalEventsBase.Instance.OnEnemyDied += EnemyKilled;
			Events.OnLevelStartFadeOutDone += LevelStartPlay;
			GlobalEventsBase.Instance.OnAllEnemiesDead += LevelCompleted;
		}

		private void LevelCompleted()
		{
			isPlaying = false;
			_leveMusic = (LevelMusic) FindObjectOfType(typeof(LevelMusic));
			_leveMusic._audioSource.FadeOut(1);
		}

		private void LevelStartPlay()
		{
			isPlaying = true;
		}

		private void EnemyKilled(Transform enemy)
		{
			GlobalGameStatistics.Instance.Stats.EnemiesKilled += 1;
			GlobalGameStatistics.Instance.TrophyCheckTotalEnemiesKilled();

			// This keeps the power below 1. Starting from 0, kills raise it to 0.3, 0.6 and 0.9,
			// and further kills leave it at 0.9.
			if (SlowmotionPower < 0.7f)
				SlowmotionPower += 0.3f;
		}

		private void OnDisable()
		{
			Events.OnDied -= PlayerDied;
			GlobalEventsBase.Instance.OnLevelExitPressed -= FreezePlayer;
			GlobalEventsBase.Instance.OnEnemyDied -= EnemyKilled;
			Events.OnLevelStartFadeOutDone -= LevelStartPlay;
			GlobalEventsBase.Instance.OnAllEnemiesDead -= LevelCompleted;
		}

		/// <summary>
		/// Handles the player's own death event and stores pos in EnemyKillPosition.
		/// </summary>
		private void PlayerDied(Vector3 pos)
		{
			EnemyKillPosition = pos;

			_meshRenderer.material = BloodMaterial;
			_playerState = State.Dead;

			_canPlayerRotate = false;
			// Only the stored field changes here; Time.timeScale is left as it is.
			_timeScale = 0.05f;

			GetComponent<PlayerBasePostFx>().SetDeathPostEffect();

			//Disable Weapon
			GetComponent<PlayerBaseWeaponHandler>().DropAllWeapons();

			// PlayerBaseCamera listens for this event and builds its overhead death camera in
			// response.
			GlobalEventsBase.Instance.EventOnPlayerDiedAndNeedRestart();

			GlobalGameStatistics.Instance.Stats.TimesDied += 1;
			GlobalGameStatistics.Instance._playerData.GlobalTimesDied += 1;
			GlobalGameStatistics.Instance.TrophyCheckTotalDeath();
		}

		/// <summary>
		/// Runs when the level exit is pressed. It marks the level done and may unlock the next
		/// level, but it leaves PlayerState unchanged.
		/// </summary>
		private void FreezePlayer()
		{
			IsLevelDone = true;

			// The next level unlocks only when the current one is the highest unlocked, so
			// replaying an earlier level changes nothing.
			// That unlock is flagged for the level select, which gives its point once.
			if (GlobalGameStatistics.Instance.CurrentLevel == GlobalGameStatistics.Instance._playerData.LevelsUnlocked)
			{
				GlobalGameStatistics.Instance._playerData.LevelsUnlocked =
					GlobalGameStatistics.Instance.CurrentLevel + 1;
				GlobalGameStatistics.Instance.DidWeUnlockALevel = true;
			}
		}

		private void Update()
		{
			// Input, button handling and slow motion run in this order each frame, before the
			// mixer follows the resulting Time.timeScale.
			_playerInput.Update();
			_playerInput.ButtonInputs();
			_playerSlowmotion.Update();
			SoundPitch();

			if (isPlaying)
			{
				// Unscaled time keeps the recorded times in real seconds, even while slow motion
				// lowers Time.timeScale.
				GlobalGameStatistics.Instance.Stats.TimeComplete += Time.unscaledDeltaTime;
				GlobalGameStatistics.Instance.Stats.TotalTime += Time.unscaledDeltaTime;
			}
		}

		private void SoundPitch()
		{
			// The filter cutoffs scale with Time.timeScale. At a scale of 0.2, Cutoff is 4400 and
			// MusicCutOff is 2400, or 5500 while the player is frozen.
			MasterMix.SetFloat("Cutoff", Time.timeScale * 22000);

			if (_playerState == State.Freeze)
				MasterMix.SetFloat("MusicCutOff", (Time.timeScale + 0.05f) * 22000);
			else
				MasterMix.SetFloat("MusicCutOff", Time.timeScale * 12000);

			// The effect pitch follows the time scale but never drops below 0.5.
			MasterMix.SetFloat("SfxPitch", Time.timeScale > 0.5f ? Time.timeScale : 0.5f);

			// The slow-motion sound plays once when the scale crosses below 0.8. _enterSlowmotion
			// blocks repeats until the scale returns to 0.8 or more.
			if (Time.timeScale < 0.8f)
			{
				if (_enterSlowmotion) return;
				_sfxSlowMotion.PlaySound();
				_enterSlowmotion = true;
			}
			else
			{
				_enterSlowmotion = false;
			}
		}
	}
}
