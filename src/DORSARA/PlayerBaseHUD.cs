/*
 * Builds and drives the player's on-screen HUD. Awake spawns a world-space canvas that holds the
 * crosshair, a slow-motion power canvas and an ammo display canvas, and keeps references to their
 * CanvasGroups and components. Global and player events then switch visibility: pause and resume
 * hide or show it at once, the end of the level-start fade shows it, and death or level exit hide
 * it before a menu prefab is spawned a second later. Each frame Update moves the crosshair, picks
 * its type from a raycast, and copies slow-motion power into the slider. On non-weapon levels
 * HideHUD leaves the crosshair canvas up, and the show paths reveal only that canvas.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DORSARA
{
    /// <summary>
    /// Unity adds a PlayerBase alongside this component, but the _playerBase field must still be
    /// assigned, because Awake and every handler dereference it.
    /// </summary>
    [RequireComponent(typeof(PlayerBase))]
    public class PlayerBaseHUD : MonoBehaviour
    {
        /// <summary>
        /// Spawned once in InstantiatePrefabs; the instance becomes _prefabCanvas and the
        /// crosshair's parent, so its CanvasGroup alpha shows or hides the crosshair as well.
        /// </summary>
        [SerializeField]
        private GameObject _worldCanvasPrefab;
        [SerializeField]
        private GameObject _crosshairPrefab;
        /// <summary>
        /// Menu prefabs that the delayed coroutines spawn at the origin; nothing here keeps or
        /// destroys the spawned instances.
        /// </summary>
        [SerializeField]
        private GameObject _restartLevelMenu;
        [SerializeField]
        private GameObject _endLevelMenu;
        [SerializeField]
        private GameObject _weaponSelectMenu;
        [SerializeField]
        private GameObject _slowmotionPowerPrefab;
        [SerializeField]
        private GameObject _ammoDisplayCanvasPrefab;
        [SerializeField]
        private PlayerBase _playerBase = default;

        /// <summary>
        /// Filled in InstantiatePrefabs; Update and CrossHairKillShot write its position and type
        /// every frame, so Awake must have run first.
        /// </summary>
        private PlayerBaseUICrosshair _playerBaseUiCrosshair;

        /// <summary>
        /// Copied from PlayerBase in Awake; it decides whether HideHUD touches the world canvas,
        /// whether the show paths reveal only the crosshair, and whether Start sets the player
        /// Alive.
        /// </summary>
        private bool IsNonWeaponLevel = false;

        private GameObject _prefabCanvas;
        private bool _crosshairVisible;
        private GameObject _crosshairObject;
        /// <summary>
        /// The setter forwards the value to the crosshair component, so it may only be used after
        /// Awake has created it; the getter just returns the cached flag.
        /// </summary>
        public bool CrosshairVisible
        {
            get
            {
                return _crosshairVisible;
            }
            set
            {
                _crosshairVisible = value;
                _playerBaseUiCrosshair.IsVisible = value;
            }
        }

        /// <summary>
        /// Raycast mask for CrossHairKillShot; colliders outside these layers cannot change the
        /// crosshair type.
        /// </summary>
        public LayerMask layers;
        private Slider _slowmotionCanvasHudSlider;
        private CanvasGroup _slowmotionCanvasGroup;
        private HudAmmoWeaponDisplayBase _ammoWeaponDisplay;

        /// <summary>
        /// OnDisable removes the same handlers with new delegate instances, which works because
        /// delegates compare equal by target and method.
        /// </summary>
        private void OnEnable()
        {
            GlobalEventsBase.Instance.OnLevelExitPressed += new GlobalEventsBase.EventHandler(OnLevelExitPressed);
            GlobalEventsBase.Instance.OnPlayerDiedAndNeedRestart += new GlobalEventsBase.EventHandler
                (OnPlayerDiedAndNeedRestart);
            GlobalEventsBase.Instance.OnGamePaused += new GlobalEventsBase.EventHandler(OnGamePaused);
            GlobalEventsBase.Instance.OnGameResumed += new GlobalEventsBase.EventHandler(OnGameResumed);

            _playerBase.Events.OnLevelStartFadeOutDone += new PlayerEvents.EventHandler(OnLevelFadeOutDone);
            _playerBase.Events.OnChangedWeapon += new PlayerEvents.EventHandlerWeapon(OnWeaponChanged);
            _playerBase.Events.OnAmmoUpdate += new PlayerEvents.EventHandlerInt(OnAmmoUpdate);

            _playerBase.Events.OnPlayerStateChanged += new PlayerEvents.EventHandlerPlayerState(OnPlayerStateChanged);
        }

        /// <summary>
        /// Casts an unbounded ray from the player toward the crosshair, both points flattened with
        /// OnlyXZHeight. The first hit sets Type1 if it is tagged HitBox and Type2 otherwise; with
        /// no hit the previous type stays.
        /// </summary>
        private void CrossHairKillShot()
        {
            Vector3 dir = (_playerBase.CrosshairPosition.OnlyXZHeight() - transform.position.OnlyXZHeight()).normalized;
            if (Physics.Raycast(transform.position.OnlyXZHeight(), dir, out var hit, Mathf.Infinity, layers))
            {
                //Check if HitBox
                if (hit.collider.CompareTag("HitBox"))
                {
                    //Killshot
                    _playerBaseUiCrosshair.CrosshairType = PlayerBaseUICrosshair.Type.Type1;
                }
                else
                {
                    //Normal
                    _playerBaseUiCrosshair.CrosshairType = PlayerBaseUICrosshair.Type.Type2;
                }
            }
        }

        /// <summary>
        /// Pause and resume use the instant variants, so the slow-motion group snaps instead of
        /// running the 0.5 s fade.
        /// </summary>
        private void OnGameResumed()
        {
            ShowHUDFast();
        }

        private void OnGamePaused()
        {
            HideHUDFast();
        }

        private void OnPlayerStateChanged(PlayerBase.State state)
        {
            switch (state)
            {
                case PlayerBase.State.Freeze:
                    break;
                default:
                    break;
            }
        }

        private void OnAmmoUpdate(int ammo, int clip)
        {
            _ammoWeaponDisplay.UpdateAmmoDisplay(ammo, clip);
        }

        private void OnWeaponChanged(WeaponBase weapon)
        {
            _ammoWeaponDisplay.ChangeWeaponDisplay(weapon);
        }

        /// <summary>
        /// Raised when the player's level-start fade finishes: the HUD is shown first, then the
        /// global level-started event fires; two-player levels raise that event from Start instead.
        /// </summary>
        private void OnLevelFadeOutDone()
        {
            ShowHUD();
            GlobalEventsBase.Instance.EventOnLevelGameStarted();
        }

        /// <summary>
        /// The coroutine is started by its string name, which must match the method name exactly.
        /// </summary>
        private void OnPlayerDiedAndNeedRestart()
        {
            HideHUD();

            StartCoroutine("DelayedRestartMenu");
        }

        /// <summary>
        /// Waits through WaitForRealSeconds(1f), then spawns the restart menu; the instance is not
        /// stored.
        /// </summary>
        private IEnumerator DelayedRestartMenu()
        {
            yield return new WaitForRealSeconds(1f);

            var prefabCanvas = Instantiate(_restartLevelMenu, Vector3.zero, Quaternion.identity);
        }

        private void OnDisable()
        {
            GlobalEventsBase.Instance.OnLevelExitPressed -= new GlobalEventsBase.EventHandler(OnLevelExitPressed);
            GlobalEventsBase.Instance.OnPlayerDiedAndNeedRestart -= new GlobalEventsBase.EventHandler
                (OnPlayerDiedAndNeedRestart);
            GlobalEventsBase.Instance.OnGamePaused -= new GlobalEventsBase.EventHandler(OnGamePaused);
            GlobalEventsBase.Instance.OnGameResumed -= new GlobalEventsBase.EventHandler(OnGameResumed);

            _playerBase.Events.OnLevelStartFadeOutDone -= new PlayerEvents.EventHandler(OnLevelFadeOutDone);
            _playerBase.Events.OnChangedWeapon -= new PlayerEvents.EventHandlerWeapon(OnWeaponChanged);
            _playerBase.Events.OnAmmoUpdate -= new PlayerEvents.EventHandlerInt(OnAmmoUpdate);

            _playerBase.Events.OnPlayerStateChanged -= new PlayerEvents.EventHandlerPlayerState(OnPlayerStateChanged);
        }

        private void OnLevelExitPressed()
        {
            HideHUD();
            StartCoroutine("DisplayEndLevelMenu");
        }

        private IEnumerator DisplayEndLevelMenu()
        {
            yield return new WaitForRealSeconds(1f);

            var prefabCanvas = Instantiate(_endLevelMenu, Vector3.zero, Quaternion.identity);
        }

        /// <summary>
        /// Awake runs before this component's OnEnable and Start, so every HUD object exists before
        /// any subscribed handler or Start touches it.
        /// </summary>
        private void Awake()
        {
            IsNonWeaponLevel = _playerBase.IsNonWeaponLevel;
            InstantiatePrefabs();
        }

        /// <summary>
        /// For example, on a normal one-player level that needs weapon selection, the menu is
        /// spawned and neither Alive branch runs. If selection is needed on a non-weapon or
        /// two-player level, Start returns early, leaves the player state untouched and keeps the
        /// HUD hidden. On a two-player level where selection is not needed, the player is set
        /// Alive, the level-started and fade-from-black events fire, and the layout is set.
        /// </summary>
        private void Start()
        {
            //Hide HUD on start
            HideHUD();

            //Should we show weapon selection?
            if (GameManager.Instance.SelectWeaponOnLevelLoad || GameManager.Instance.LastSelectedWeapon == null)
            {
                if (IsNonWeaponLevel)
                {
                    //For non-weapon levels, we dont show the menu.
                    return;
                }

                if (_playerBase.IsTwoPlayer)
                {
                    return;
                }

                var prefabCanvas = Instantiate(_weaponSelectMenu, Vector3.zero, Quaternion.identity);
            }

            if (IsNonWeaponLevel)
            {
                _playerBase.PlayerState = PlayerBase.State.Alive;

                ShowCrosshair();
            }

            if (_playerBase.IsTwoPlayer)
            {
                _playerBase.PlayerState = PlayerBase.State.Alive;

                GlobalEventsBase.Instance.EventOnLevelGameStarted();

                _playerBase.Events.EventOnStartFadeFromBlack();
                GlobalGameStatistics.Instance.SetGameLayout();
            }
        }

        /// <summary>
        /// Like HideHUD, but it hides the world canvas even on non-weapon levels. SetUpdate(true)
        /// lets the 0.5 s slow-motion fade run independently of Time.timeScale.
        /// </summary>
        public void HideHUDWeapons()
        {
            _prefabCanvas.GetComponent<CanvasGroup>().alpha = 0f;
            DOTween.To(() => _slowmotionCanvasGroup.alpha, x => _slowmotionCanvasGroup.alpha = x, 0f, 0.5f).SetUpdate(true);

            _ammoWeaponDisplay.Hide();
        }

        /// <summary>
        /// The world canvas and ammo display hide immediately, while the slow-motion group fades
        /// over 0.5 s.
        /// </summary>
        public void HideHUD()
        {
            if (!IsNonWeaponLevel)
            {
                _prefabCanvas.GetComponent<CanvasGroup>().alpha = 0f;
            }

            DOTween.To(() => _slowmotionCanvasGroup.alpha, x => _slowmotionCanvasGroup.alpha = x, 0f, 0.5f).SetUpdate(true);

            _ammoWeaponDisplay.Hide();
        }

        /// <summary>
        /// On non-weapon levels only the crosshair canvas is shown; slow-motion and ammo stay
        /// hidden.
        /// </summary>
        private void ShowHUD()
        {
            if (IsNonWeaponLevel)
            {
                ShowCrosshair();
                return;
            }

            _prefabCanvas.GetComponent<CanvasGroup>().alpha = 1f;
            DOTween.To(() => _slowmotionCanvasGroup.alpha, x => _slowmotionCanvasGroup.alpha = x, 1f, 0.5f).SetUpdate(true);

            _ammoWeaponDisplay.Show();
        }

        /// <summary>
        /// Instant hide used on pause; unlike HideHUD, it also hides the crosshair canvas on
        /// non-weapon levels.
        /// </summary>
        public void HideHUDFast()
        {
            _prefabCanvas.GetComponent<CanvasGroup>().alpha = 0f;
            _slowmotionCanvasGroup.alpha = 0f;
            _ammoWeaponDisplay.HideFast();
        }

        public void ShowCrosshair()
        {
            _prefabCanvas.GetComponent<CanvasGroup>().alpha = 1f;
        }

        /// <summary>
        /// Shows all three parts instantly regardless of IsNonWeaponLevel, unlike ShowHUDFast.
        /// </summary>
        public void ShowWeaponDisplay()
        {
            _prefabCanvas.GetComponent<CanvasGroup>().alpha = 1f;
            _slowmotionCanvasGroup.alpha = 1f;
            _ammoWeaponDisplay.ShowFast();
        }

        public void ShowHUDFast()
        {
            if (IsNonWeaponLevel)
            {
                ShowCrosshair();
                return;
            }

            _prefabCanvas.GetComponent<CanvasGroup>().alpha = 1f;
            _slowmotionCanvasGroup.alpha = 1f;
            _ammoWeaponDisplay.ShowFast();
        }

        /// <summary>
        /// Spawn order matters: the world canvas must exist before the crosshair is parented to it.
        /// </summary>
        private void InstantiatePrefabs()
        {
            //World CanvasPrefab
            var worldCanvasPrefab = Instantiate(_worldCanvasPrefab, Vector3.zero, Quaternion.identity);
            // The same world canvas instance is shared with GlobalEnemyManager.
            GlobalEnemyManager.Instance.WorldSpaceCanvas = worldCanvasPrefab;
            //Rotate it
            worldCanvasPrefab.GetComponent<RectTransform>().transform.eulerAngles = new Vector3(90, 180, 180);
            //Reference
            _prefabCanvas = worldCanvasPrefab;

            //CrosshairPrefab
            var crossHairPrefab = Instantiate(_crosshairPrefab, Vector3.zero, Quaternion.identity);
            //Rotate it
            crossHairPrefab.GetComponent<RectTransform>().transform.eulerAngles = new Vector3(90, 180, 180);
            //Reference
            crossHairPrefab.transform.SetParent(worldCanvasPrefab.transform);

            // The scale is set after SetParent, so 0.055 is measured in the canvas's local space.
            crossHairPrefab.GetComponent<RectTransform>().transform.localScale = new Vector3(0.055f, 0.055f, 0.055f);
            _playerBaseUiCrosshair = crossHairPrefab.GetComponent<PlayerBaseUICrosshair>();

            //SLOWMOTION HUD
            var slowmoCanvasPrefab = Instantiate(_slowmotionPowerPrefab, Vector3.zero, Quaternion.identity);
            // The slider may sit anywhere under the spawned object, but the CanvasGroup must be on
            // its root.
            _slowmotionCanvasHudSlider = slowmoCanvasPrefab.GetComponentInChildren<Slider>();
            _slowmotionCanvasGroup = slowmoCanvasPrefab.GetComponent<CanvasGroup>();

            //AMMO DISPLAY
            var ammoCanvasPrefab = Instantiate(_ammoDisplayCanvasPrefab, Vector3.zero, Quaternion.identity);
            // Found anywhere under the spawned canvas; the ammo, weapon, hide and show calls all
            // go through this reference.
            _ammoWeaponDisplay = ammoCanvasPrefab.GetComponentInChildren<HudAmmoWeaponDisplayBase>();
        }

        /// <summary>
        /// Runs every frame, so all the objects from InstantiatePrefabs must still exist.
        /// </summary>
        private void Update()
        {
            _playerBaseUiCrosshair.Position = _playerBase.CrosshairPosition;
            CrossHairKillShot();

            _slowmotionCanvasHudSlider.value = _playerBase.SlowmotionPower;
            // Power above 1 is capped, so 1.4 shows as a full bar at 1.
            if (_slowmotionCanvasHudSlider.value > 1)
            {
                _slowmotionCanvasHudSlider.value = 1;
            }
        }
    }
}
