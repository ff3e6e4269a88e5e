/*
 * Turns the player's aim input into a world-space crosshair position each frame, choosing between
 * a gamepad path and one of three mouse modes. Update picks the path from the last used controller
 * and also sets the cursor lock and visibility. The results go to the PlayerBase fields
 * CrosshairPosition and CrossHairPositionTarget, so PlayerBase acts as the shared state with the
 * rest of the player. The mouse mode and legacy-aim flag come from PlayerPrefs; they are read in
 * Start and read again whenever the game resumes. A hidden capsule, created in Awake and handed to
 * PlayerAI, is the pivot whose rotation aims the gamepad crosshair.
 */
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using Controller = Rewired.Controller;

namespace DORSARA
{
    [RequireComponent(typeof(PlayerBase))]
    public class PlayerBaseCrosshair : MonoBehaviour
    {
        private PlayerBase _playerBase;
        private Vector3 _crosshairPosition;
        private Vector3 _aimDirection;
        private Vector3 _moveDirection;
        private Vector3 _inputVector;
        /// <summary>
        /// Hidden pivot that follows the player; its forward vector is the gamepad aim direction.
        /// Its transform is also given to PlayerAI as _attach.
        /// </summary>
        private GameObject capsule;
        private GameObject boxTarget;
        private DebugPlayerCharacterMovement _debugPlayer;
        private Vector3 aimInput;
        private float _xVelocity;
        private float _yVelocity;
        private float _zVelocity;
        private float _xVelocitySpeed;
        private float _yVelocitySpeed;
        private Camera cam;
        private Vector3 _lastLeftStickInputAxis;
        /// <summary>
        /// Stored crosshair point for the two software mouse modes; it persists between frames so
        /// input accumulates.
        /// </summary>
        private Vector3 crosshairVector;
        /// <summary>
        /// Set from the MouseMode preference by SetLegacyMouse; it selects the accumulating mouse
        /// mode.
        /// </summary>
        public bool OldMouse = false;
        private Vector3 preFrame;
        private Vector3 newPosition;
        private bool _doUpdate = true;
        /// <summary>
        /// These statics are shared by every instance of this component.
        /// </summary>
        [Range(0f, 10f)]
        public static float PLAYERSETTING_crosshairDistance = 0.6f;
        [Range(0f, 10f)]
        public static float PLAYERSETTING_crosshairSmooth = 4f;
        [Range(0f, 1f)]
        public static float PLAYERSETTING_deadzone = 0.6f;
        [Range(1f, 20f)]
        private float _crosshairDistance = 6f;
        [Range(0f, 10f)]
        private float _crosshairSmooth = 4f;
        [Range(0f, 1f)]
        private float _deadzone = 0.3f;
        /// <summary>
        /// Largest distance from the player that the OldMouse crosshair may reach. For example, a
        /// point 10 units away is pulled back along the same direction to 8.5.
        /// </summary>
        float maxDistance = 8.5f;
        /// <summary>
        /// In the default mouse mode, the crosshair's offset from the camera's ground position (x,
        /// 0, z). It is rewritten after clamping each frame.
        /// </summary>
        private Vector3 _offset = Vector3.zero;
        float smooal = 0.05f;

        /// <summary>
        /// True when the LegacyMouseAim preference is non-zero; it switches mouse aim to
        /// deltaTime-scaled steps.
        /// </summary>
        bool _isLegacyMouse;
        /// <summary>
        /// Last stick direction that was nearly full deflection, used to detect a 180-degree flip.
        /// </summary>
        Vector3 lastDirection;
        private void Awake()
        {
            _playerBase = GetComponent<PlayerBase>();
            _debugPlayer = _playerBase.GetComponent<DebugPlayerCharacterMovement>();
            // Starts the crosshair and aim 5 units ahead of the player.
            _crosshairPosition = transform.position + transform.forward * 5;
            _inputVector = transform.forward * 5;
            aimInput = transform.position + transform.forward * 5;
            // The capsule copies the player's pose, with its collider and renderer disabled, so it
            // neither collides nor shows.
            capsule = GameObject.CreatePrimitive(PrimitiveType.Capsule);
            capsule.transform.position = transform.position;
            capsule.transform.rotation = transform.rotation;
            capsule.GetComponent<CapsuleCollider>().enabled = false;
            capsule.GetComponent<MeshRenderer>().enabled = false;
            // Requires a PlayerAI on the same object, or Awake throws here.
            GetComponent<PlayerAI>()._attach = capsule.transform;

            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = true;
            // Hidden cube, set up like the capsule.
            boxTarget = GameObject.CreatePrimitive(PrimitiveType.Cube);
            boxTarget.transform.position = transform.position;
            boxTarget.transform.rotation = transform.rotation;
            boxTarget.GetComponent<BoxCollider>().enabled = false;
            boxTarget.GetComponent<MeshRenderer>().enabled = false;
        }



        void UpdateCrossHairController()
        {
            if (_playerBase.PlayerState == PlayerBase.State.Freeze || _playerBase.PlayerState == PlayerBase.State.Dead) return;

            _aimDirection = _playerBase.InputAim;


            if (_aimDirection.magnitude > _deadzone)
            {
                _inputVector = _aimDirection;
            }
            Vector3 accuratePosition = transform.position + _inputVector * _crosshairDistance;
            Vector3 distancePosition = DistanceKepp(accuratePosition, transform.position, _crosshairDistance);
            float weakInputBoost = 0.1f / Mathf.Max(0.5f, _aimDirection.magnitude);
            _crosshairPosition = Vector3.Lerp(_crosshairPosition, distancePosition, Mathf.Min(1f, Time.deltaTime * (GlobalGameStatistics.Instance._playerData.SETTINGAimSensitivity + weakInputBoost)));

            _playerBase.CrosshairPosition = _crosshairPosition;
        }

        Vector3 DistanceKepp(Vector3 position, Vector3 target, float distance)
        {
            // Places position at exactly distance from target along the same direction. For
            // example, a point 3 units away with distance 6 moves 3 further out, and a point 9
            // away moves 3 back. When difference is zero, normalized gives zero and position comes
            // back unchanged.
            Vector3 difference = position - target;


            if (difference.sqrMagnitude < distance * distance)
            {
                return (position + difference.normalized * (distance - difference.magnitude));
            }
            else if (difference.sqrMagnitude > distance * distance)
            {
                return (position + difference.normalized * (distance - difference.magnitude));
            }
            else return position;


        }



        private void Start()
        {
            // Reset on spawn so the first frame aims straight ahead with no leftover input.
            _playerBase.CrosshairPosition = transform.position + transform.forward * 5f;
            crosshairVector = transform.position + capsule.transform.forward * 5;

            _playerBase.InputAim = Vector3.zero;
            // Runs after OnEnable but before the first Update, so the mouse mode is set before
            // UpdateCrosshairMouse uses it.
            SetLegacyMouse();

            // Cached here because UpdateCrosshairMouse dereferences cam on every mouse frame.
            cam = Camera.main;

        }

        void LimitAimTarget()
        {
            Vector3 target = transform.position;
            Vector3 pos = transform.position + aimInput.normalized * 5f - target;
            pos = pos.normalized * Mathf.Max(pos.magnitude, 6f);
        }

        void UpdateCrossHairControllerNew()
        {

            var stick = new Vector2(_playerBase.InputAim.x, _playerBase.InputAim.z);
            if (stick.magnitude < PLAYERSETTING_deadzone)
            {
                stick = Vector2.zero;
            }
            else
            {
                stick = stick.normalized * ((stick.magnitude - PLAYERSETTING_deadzone) / (1 - PLAYERSETTING_deadzone));
                aimInput = new Vector3(stick.x, 0, stick.y);
            }


            // Get aim and limit it
            Vector3 target = transform.position;
            Vector3 pos = transform.position + aimInput - target;

            pos = pos.normalized * Mathf.Max(pos.magnitude, 6f);
            aimInput = pos;

            // Lastly smooth out the crosshair if you mis-aim
            Vector3 targetPos = transform.position + aimInput;


            targetPos = new Vector3(
                Mathf.SmoothDamp(_lastLeftStickInputAxis.x, targetPos.x, ref _xVelocity, PLAYERSETTING_crosshairSmooth),
                targetPos.y,
                Mathf.SmoothDamp(_lastLeftStickInputAxis.z, targetPos.z, ref _zVelocity, PLAYERSETTING_crosshairSmooth)
                );

            _lastLeftStickInputAxis = targetPos;
            _playerBase.CrosshairPosition = targetPos;
        }
        void UpdateCrosshairMouse()
        {
            // A frozen or dead player keeps its last crosshair.
            if (_playerBase.PlayerState == PlayerBase.State.Freeze || _playerBase.PlayerState == PlayerBase.State.Dead) return;

            if (_playerBase.IsHardwareMouse == true)
            {
                Vector2 mousePosition = Vector3.zero;

                mousePosition.x = Input.mousePosition.x;
                mousePosition.y = Input.mousePosition.y;
                // Projects the cursor to a point 20 units beyond the near clip plane along the
                // camera's view.
                Vector3 mouseWorldPosition = cam.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, cam.nearClipPlane + 20f));

                _playerBase.CrosshairPosition = mouseWorldPosition;

                // The target sits halfway between the player and the cursor point.
                _playerBase.CrossHairPositionTarget = Vector3.Lerp(transform.position, mouseWorldPosition, 0.5f);

            }
            else if (OldMouse == true)
            {



                // Moves the crosshair with the player (InputMove times the debug movement speed),
                // so it keeps its position relative to the player while walking.
                crosshairVector = crosshairVector + _playerBase.InputMove * _debugPlayer.speed * Time.deltaTime;
                if (_isLegacyMouse == false)
                {
                    // Non-legacy steps are fixed per frame (0.02 / 4 = 0.005 × sensitivity per
                    // input unit), so they don't depend on frame time; legacy steps scale with
                    // deltaTime / 2.
                    crosshairVector = crosshairVector + _playerBase.InputAim * (0.02f * GlobalGameStatistics.Instance.GAMESETTINGSensitivityController / 4f);
                }

                else
                {
                    crosshairVector = crosshairVector + _playerBase.InputAim * (Time.deltaTime * GlobalGameStatistics.Instance.GAMESETTINGSensitivityController / 2f);

                }
                // Clamps to a circle of radius maxDistance around the player.
                var dist = Vector3.Distance(transform.position, crosshairVector);


                if (dist > maxDistance)
                {
                    dist = maxDistance;
                    crosshairVector = transform.position + (crosshairVector - transform.position).normalized * dist;
                }

                _playerBase.CrosshairPosition = crosshairVector;


                _playerBase.CrossHairPositionTarget = crosshairVector;
            }
            else
            {
                if (_isLegacyMouse == false)
                {
                    _offset = _offset + _playerBase.InputAim * (0.02f * GlobalGameStatistics.Instance.GAMESETTINGSensitivityController / 4f);
                }

                else
                {
                    _offset = _offset + _playerBase.InputAim * (Time.deltaTime * GlobalGameStatistics.Instance.GAMESETTINGSensitivityController / 2f);

                }
                // The crosshair is anchored to the camera's ground position, so it scrolls with
                // the camera rather than with the player.
                crosshairVector = new Vector3(cam.transform.position.x, 0, cam.transform.position.z) + _offset;

                // Round-tripping through viewport space clamps x and y to 0–1 and keeps z, the
                // camera distance, so the crosshair stays on screen at the same depth.
                Vector3 viewportCoords = Camera.main.WorldToViewportPoint(crosshairVector);
                viewportCoords.x = Mathf.Clamp01(viewportCoords.x);
                viewportCoords.y = Mathf.Clamp01(viewportCoords.y);
                crosshairVector = Camera.main.ViewportToWorldPoint(viewportCoords);

                _playerBase.CrosshairPosition = crosshairVector;


                // The target is 70% of the way from the player to the crosshair.
                _playerBase.CrossHairPositionTarget = Vector3.Lerp(transform.position, crosshairVector, 0.7f);

                // Re-deriving the offset from the clamped point stops input from building up past
                // the screen edge.
                _offset = crosshairVector - new Vector3(cam.transform.position.x, 0, cam.transform.position.z);
            }
        }

        Vector3 restrinctPos(Vector3 posStart, Vector3 newPos)
        {
            Vector3 restrincted = Vector3.zero;
            // Returns newPos pulled toward posStart so that it lies at most maxDistance away.
            float dist = Vector3.Distance(posStart, newPos);
            if (dist > maxDistance)
                dist = maxDistance;

            restrincted = posStart + (newPos - posStart).normalized * dist;

            return restrincted;
        }

        private void SetLegacyMouse()
        {
            // Missing keys default to non-legacy aim and MouseMode 1 (OldMouse).
            int legacyMouseAim = PlayerPrefs.GetInt("LegacyMouseAim", 0);
            int mouseMode = PlayerPrefs.GetInt("MouseMode", 1);

            // Mode 0 leaves the camera-anchored software cursor, mode 1 the player-anchored one,
            // and mode 2 the hardware cursor. Mode 2 doesn't reset OldMouse, but the hardware
            // check runs first in UpdateCrosshairMouse. Any other value changes nothing.
            if (mouseMode == 0)
            {
                _playerBase.IsHardwareMouse = false;
                OldMouse = false;

            }
            else if (mouseMode == 1)
            {
                _playerBase.IsHardwareMouse = false;
                OldMouse = true;
            }
            else if (mouseMode == 2)
            {
                _playerBase.IsHardwareMouse = true;
            }

            if (legacyMouseAim == 0)
            {
                _isLegacyMouse = false;
            }
            else
            {
                _isLegacyMouse = true;
            }
        }

        private void OnEnable()
        {
            // Subscriptions are paired with removals in OnDisable, so a disabled or destroyed
            // component receives no events.
            GlobalEventsBase.Instance.OnControllerInputChanged += OnControllerChanged;
            GlobalEventsBase.Instance.OnGameResumed += ResumedGame;
        }

        private void ResumedGame()
        {
            // Re-reads the preferences so that mouse settings changed while paused take effect.
            SetLegacyMouse();
        }

        private void OnControllerChanged(Controller controller, Player player)
        {

        }

        private void OnDisable()
        {

            GlobalEventsBase.Instance.OnControllerInputChanged -= OnControllerChanged;
            GlobalEventsBase.Instance.OnGameResumed -= ResumedGame;

        }
        private void Update()
        {

            // A controller hides and locks the cursor, since its aim doesn't use the pointer.
            if (GlobalGameEventsBase.Instance.LastUsedController == GlobalGameEventsBase.LastController.Controller)
            {
                UpdateCrossharControllerLASTONEFORCYRINGOUTLOUD();
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
            }
            else
            {
                // Runs before the state check; the method returns early by itself when the player
                // is frozen or dead.
                UpdateCrosshairMouse();
                // On freeze, death or level end, the cursor is confined and shown so it can be
                // used outside aiming, and the hardware or locked branch below is skipped.
                if (_playerBase.PlayerState == PlayerBase.State.Freeze || _playerBase.PlayerState == PlayerBase.State.Dead || _playerBase.IsLevelDone)
                {
                    Cursor.lockState = CursorLockMode.None;
                    Cursor.lockState = CursorLockMode.Confined;
                    Cursor.visible = true;
                    return;
                }
                if (_playerBase.IsHardwareMouse == true)
                {
                    // The hardware cursor stays confined to the window but hidden, because the
                    // crosshair stands in for it.
                    Cursor.lockState = CursorLockMode.None;
                    Cursor.lockState = CursorLockMode.Confined;
                    Cursor.visible = false;
                }
                else
                {
                    Cursor.lockState = CursorLockMode.None;
                    Cursor.lockState = CursorLockMode.Locked;
                    Cursor.visible = false;

                }
            }

        }

        void UpdateCrossHairForMouse()
        {
            Vector3 move = _playerBase.InputAim;
            capsule.transform.position = transform.position;
            boxTarget.transform.position = boxTarget.transform.position + move * 0.1f;
            crosshairVector = crosshairVector + _playerBase.InputAim * 0.05f;
            _playerBase.CrosshairPosition = Vector3.Lerp(_playerBase.CrosshairPosition, crosshairVector, Time.deltaTime * PLAYERSETTING_crosshairSmooth);
        }


        /// <summary>
        /// Rotates the pivot capsule toward the stick direction and puts the crosshair 5 units
        /// along its forward vector. With the stick at rest the rotation stays, so the crosshair
        /// keeps its last direction.
        /// </summary>
        void UpdateCrossharControllerLASTONEFORCYRINGOUTLOUD()
        {

            capsule.transform.position = transform.position;
            Vector3 move = _playerBase.InputAim;

            // Adjust for dead zone
            var deadZone = 0.15f;

            // Rescales the range beyond the dead zone back to 0–1. For example, magnitude 0.575
            // becomes (0.575 − 0.15) / 0.85 = 0.5.
            if (move.magnitude < deadZone)
                move = Vector3.zero;
            else
                move = move.normalized * ((move.magnitude - deadZone) / (1 - deadZone));

            Vector3 tempDir = move;
            if (tempDir.x != 0 || tempDir.z != 0)
            {
                float angle = 0;

                if (tempDir.x != 0 || tempDir.z != 0)
                {
                    // Atan2(x, z) gives a yaw where +z is 0° and +x is 90°. Negative angles are
                    // mapped into 0–360, so −90° becomes 270°.
                    angle = Mathf.Atan2(tempDir.x, tempDir.z) * Mathf.Rad2Deg;
                    if (angle < 0)
                        angle = 360 + angle;
                }


                var targetRotation = Quaternion.Euler(0, angle, 0);
                // Turning speed is deltaTime times the controller sensitivity setting.
                capsule.transform.rotation = Quaternion.Slerp(capsule.transform.rotation, targetRotation, Time.deltaTime * (GlobalGameStatistics.Instance.GAMESETTINGSensitivityController));

                // Flip it if you do a 180
                if (tempDir.sqrMagnitude > 0.95f)
                {
                    // When the stick is near full deflection and points almost opposite the last
                    // full deflection, the capsule snaps at once instead of slerping slowly
                    // through 180°.
                    if (Vector3.Dot(tempDir, lastDirection) < -0.95f)
                    {
                        capsule.transform.rotation = targetRotation;
                    }

                    // Updated only on near-full deflection, so a partial push doesn't change the
                    // reference for the flip test.
                    lastDirection = tempDir;

                }
            }



            // Both crosshair fields get the same point: 5 units from the player along the
            // capsule's facing.
            _playerBase.CrosshairPosition = transform.position + capsule.transform.forward * 5f;

            _playerBase.CrossHairPositionTarget = transform.position + capsule.transform.forward * 5f;

        }
    }
}
