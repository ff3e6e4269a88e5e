/*
 * Runs the player's dive. While the second fire button is held, three level probes around the move
 * input look for floor, a wall and floor past it, and a press or a release commits to the longest
 * probe. CheckForCoverDirection fills the shared _cover record, FindLongestLine keeps the best of
 * three, and ExcuteCoverAction picks either a slide to a floor point or a three-leg vault over the
 * wall. Each move is a DOTween sequence whose callbacks set animator parameters, turn the main
 * collider and gravity off and on, flip the extra colliders and finally clear the cooldown.
 */
using UnityEngine;
using DG.Tweening;
using Rewired;

namespace DORSARA
{
    public class PlayerBaseDiveAction : MonoBehaviour
    {
        #region Class Members
        [SerializeField]
        internal PlayerBase _playerBase;
        [SerializeField]
        internal Animator _animator;
        [SerializeField]
        internal Rigidbody _rigidBody;
        [SerializeField]
        internal Collider _collider;
        /// <summary>
        /// Layers seen by every horizontal, downward and landing cast; anything outside them is
        /// invisible to the probes.
        /// </summary>
        [SerializeField]
        internal LayerMask _layerMask;
        /// <summary>
        /// Extra colliders, disabled in Start, flipped on when a dive starts and flipped back by
        /// the end callbacks.
        /// </summary>
        [SerializeField]
        Collider[] _playerColliders;
        /// <summary>
        /// Point ten units ahead along the move input at the moment a dive starts, passed to
        /// LookAtCrosshair every frame.
        /// </summary>
        Vector3 _rotationTempDirection;
        Player player;
        /// <summary>
        /// Set by a press that starts a dive and cleared by CoolDownReset at the very end of the
        /// move's sequence; no press starts a dive while it is set.
        /// </summary>
        bool _isCoolDown;

        /// <summary>
        /// Hold the angle from SignedAngle in both wraps, e.g. -30 is stored as -30 and 330.
        /// </summary>
        float _resultPositiveAngle;
        float _resultNegativeAngle;

        /// <summary>
        /// Units per second for slides; a 3-unit slide takes 3 / 5 = 0.6 s.
        /// </summary>
        float slideSpeed = 5.0f;

        #endregion

        #region Cover

        /// <summary>
        /// Result of one probe direction. Start is the last floor point before any wall, End the
        /// latest floor point found past it, and Length the flat distance from the player to the
        /// last floor point recorded. IsBlocked means a non-floor hit was met; HasEndCover means
        /// floor was found beyond it.
        /// </summary>
        private class Cover
        {
            public float Length;
            Vector3 _direction;

            public bool IsValid;
            public bool HasEndCover;
            public bool IsBlocked;
            public bool IsOpen;

            Vector3 _start;
            public Vector3 Start
            {
                get
                {
                    return _start - _direction.normalized * 0.0f;
                }

                set
                {
                    _start = value;
                }
            }
            Vector3 _end;
            public Vector3 End
            {
                get
                {
                    return _end - _direction.normalized * 0.0f;
                }

                set
                {
                    _end = value;
                }
            }

            /// <summary>
            /// Start and End lifted to y 1.5, the height of the first horizontal probe.
            /// </summary>
            public Vector3 StartHeight
            {
                get
                {
                    return new Vector3(Start.x, 1.5f, Start.z);
                }
            }
            public Vector3 EndHeight
            {
                get
                {
                    return new Vector3(End.x, 1.5f, End.z);
                }
            }

            public void SetStartToZeroHeight()
            {
                _start.y = 0.0f;
            }

        }
        /// <summary>
        /// Replaced with a fresh instance before every probe, because CheckForCoverDirection writes
        /// its findings straight into this field.
        /// </summary>
        Cover _cover = new Cover();
        #endregion

        Quaternion LookAtCrosshair(Vector3 target)
        {
            // LookRotation yields the identity rotation when the direction is zero, i.e. when the
            // target sits on the player's position.
            return Quaternion.LookRotation((target - transform.position).normalized);
        }
        #region UnityMethods

        // Use this for initialization
        void Start()
        {
            // The extra colliders start off so that the first toggle in ExcuteCoverAction turns
            // them on.
            ToggleColliders(false);
            // Buttons of Rewired player 0 are read directly here; the press itself arrives through
            // the PlayerBase event instead.
            player = ReInput.players.GetPlayer(0);
        }

        // Update is called once per frame
        void Update()
        {
            var look = LookAtCrosshair(_rotationTempDirection);
            // Re-probes every frame the button is held, so _cover on release matches the latest
            // input direction.
            if (player.GetButton("Fire02"))
            {
                FindLongestLine();
            }
            if (player.GetButtonUp("Fire02"))
            {
                // As on the press: only an alive player out of the cooldown dives, so a release after
                // the press's own dive starts no second one.
                if (!_cover.IsValid || _playerBase.PlayerState != PlayerBase.State.Alive || _isCoolDown)
                    return;

                // Probes shorter than one unit start no dive, e.g. when the last floor point
                // before a wall is only 0.6 units away.
                if (_cover.Length < 1.0f)
                    return;

                // This path does not set _isCoolDown; the Action state set inside
                // ExcuteCoverAction is what keeps later releases out until the player is Alive
                // again.
                ExcuteCoverAction();
            }
        }

        void Reset()
        {
            // Unity calls Reset when the component is added or reset in the Inspector. It fills
            // these references from the same GameObject and uses its CapsuleCollider as the main
            // collider; _playerColliders and _layerMask are set by hand.
            _playerBase = GetComponent<PlayerBase>();
            _animator = GetComponent<Animator>();
            _rigidBody = GetComponent<Rigidbody>();
            _collider = GetComponent<CapsuleCollider>();
        }

        #region Events

        void OnEnable()
        {
            // These subscriptions mirror OnDisable, so a disabled component reacts to no button or
            // exit events.
            _playerBase.Events.OnFireSecondPressedDown += CoverPressedDown;
            _playerBase.Events.OnExitSlide += OnExitSlide;
            _playerBase.Events.OnExitObstacle += OnExitObstacle;
        }
        void OnDisable()
        {
            _playerBase.Events.OnFireSecondPressedDown -= CoverPressedDown;
            _playerBase.Events.OnExitSlide -= OnExitSlide;
            _playerBase.Events.OnExitObstacle -= OnExitObstacle;
        }

        void OnExitObstacle()
        {
            // The exit handlers restore Alive, which both CoverPressedDown and the release path in
            // Update require before another dive.
            _playerBase.PlayerState = PlayerBase.State.Alive;
        }

        void OnExitSlide()
        {
            _playerBase.PlayerState = PlayerBase.State.Alive;
        }

        void ToggleColliders()
        {
            for (int i = 0; i < _playerColliders.Length; i++)
            {
                // Flips each collider instead of setting it, so the result depends on the current
                // state; a dive start and its end callback flip once each.
                _playerColliders[i].enabled = !_playerColliders[i].enabled;
            }
        }
        void ToggleColliders(bool active)
        {
            for (int i = 0; i < _playerColliders.Length; i++)
            {
                _playerColliders[i].enabled = active;
            }
        }

        #endregion

        /// <summary>
        /// Chooses the move from the probe flags. With no wall, or a wall with no floor beyond it,
        /// the player slides to Start; with floor beyond and IsOpen, the player slides to End;
        /// otherwise the player vaults through Start, the midpoint and End. The switch to Action
        /// comes first, so input checks reject new dives while the tween runs.
        /// </summary>
        void ExcuteCoverAction()
        {
            _rotationTempDirection = transform.position + _playerBase.InputMove * 10;
            _playerBase.PlayerState = PlayerBase.State.Action;
            if (_cover.IsBlocked)
            {
                if (_cover.HasEndCover)
                {
                    if (_cover.IsOpen)
                    {
                        _playerBase.InputAim = Vector3.zero;
                        MoveSlide(_cover.End);
                    }
                    else
                    {
                        var targetPosition = transform.position + _playerBase.InputMove;
                        var playerPosition = transform.position;
                        // Both points are flattened to y 0.5, so dir is the horizontal move
                        // direction.
                        targetPosition.y = 0.5f;
                        playerPosition.y = 0.5f;

                        Vector3 dir = (targetPosition - playerPosition);

                        RaycastHit hit;
                        Vector3 outPut = Vector3.zero;
                        var halfPoint = Vector3.Lerp(_cover.Start, _cover.End, 0.5f);

                        // Casts from the landing point along the move direction. If the hit lies
                        // less than one unit from End, End is pulled back to three quarters of the
                        // way from Start; e.g. Start (0,0,0) and End (4,0,0) give halfPoint
                        // (2,0,0) and a new End of (3,0,0).
                        if (Physics.Raycast(_cover.End, dir, out hit, Mathf.Infinity, _layerMask))
                        {
                            Debug.DrawLine(playerPosition, outPut, Color.blue);
                            if (Vector3.Distance(_cover.End, hit.point) < 1.0f)
                            {
                                _cover.End = Vector3.Lerp(halfPoint, _cover.End, 0.5f);
                            }
                        }
                        // The midpoint is computed after End may have moved, so it lies in the
                        // middle of the shortened span.
                        MoveOverSingleObstacleTransform( _cover.Start, Vector3.Lerp(_cover.Start, _cover.End, 0.5f), _cover.End);
                    }
                }
                else
                {
                    _playerBase.InputAim = Vector3.zero;
                    MoveSlide(_cover.Start);
                }
            }
            else
            {
                _playerBase.InputAim = Vector3.zero;
                MoveSlide(_cover.Start);
            }
            // Flips the extra colliders on for the dive; the end callbacks flip them back.
            ToggleColliders();
        }

        void DoButtonPress()
        {
            FindLongestLine();

            // A dive needs a valid probe at least one unit long. Only this press path sets the
            // cooldown, and it does so after the move has been scheduled.
            if (!_cover.IsValid)
                return;

            if (_cover.Length < 1.0f)
                return;

            ExcuteCoverAction();
            _isCoolDown = true;

        }

        void FindLongestLine()
        {
            {
                // Offsets of 0, -10 and +10 degrees give straight, left and right probes, each
                // with its own Cover.
                _cover = new Cover();
                var ray = OffsetDirection(_playerBase.InputMove, 0.0f);
                CheckForCoverDirection(ray, 2.0f);
                var middle = _cover;

                _cover = new Cover();
                var rayLeft = OffsetDirection(_playerBase.InputMove, -10.0f);
                CheckForCoverDirection(rayLeft, 2.0f);
                var left = _cover;

                _cover = new Cover();
                var rayRight = OffsetDirection(_playerBase.InputMove, 10.0f);
                CheckForCoverDirection(rayRight, 2.0f);
                var right = _cover;
                // Mathf.Max returns one of its inputs, so a branch always matches. On ties the
                // straight probe wins, then the left one.
                var longest = Mathf.Max(middle.Length, left.Length, right.Length);

                if (longest == middle.Length)
                {
                    _cover = middle;
                }
                else if (longest == left.Length)
                {
                    _cover = left;
                }
                else if (longest == right.Length)
                {
                    _cover = right;
                }

            }
        }

        void CoverPressedDown()
        {
            // A press needs an Alive player, move input of at least 0.1 and no cooldown, so
            // standing still never dives.
            if (_playerBase.PlayerState != PlayerBase.State.Alive)
                return;

            if (_playerBase.InputMove.magnitude < 0.1)
                return;

            if (_isCoolDown) return;

            _cover = new Cover();

            DoButtonPress();
        }

        #region MovementMethods

        void DoSlideAnimation(Vector3 target)
        {
            // CrosshairAngleDot gives the direction to the target in the player's frame for the
            // jump blend; HorAimAngle gets the signed heading difference.
            var look = CrosshairAngleDot(transform.position, target, transform.forward, transform.right, transform.up);
            _animator.SetFloat("JumpDirectionX", look.x);
            _animator.SetFloat("JumpDirectionY", look.y);
            _animator.SetFloat("HorAimAngle", SignedAngle(target));
        }
        void MoveSlide(Vector3 pos)
        {
            DoSlideAnimation(pos);

            // The main collider and gravity stay off for the tween and come back in
            // SlideEndCallback, 0.05 s after arrival.
            _collider.enabled = false;
            _rigidBody.useGravity = false;

            var seq = DOTween.Sequence();

            seq.AppendCallback(SlideStartCallback);
            // Moves the transform linearly over distance / slideSpeed seconds.
            seq.Append(transform.DOMove(pos, CalculateTime(transform.position, pos, slideSpeed)).SetEase(Ease.Linear));
            seq.AppendCallback(SlideMidCallback);

            // After arrival the order is: mid callback, 0.05 s, end callback, 0.245 s, then the
            // cooldown reset.
            seq.AppendInterval(0.05f);
            seq.AppendCallback(SlideEndCallback);
            seq.AppendInterval(0.245f);
            seq.AppendCallback(CoolDownReset);
        }

        void CoolDownReset()
        {
            _isCoolDown = false;
            // The main collider is re-enabled here as well, because the vault's end callback only
            // restores gravity.
            _collider.enabled = true;
        }

        void MoveOverSingleObstacleTransform(Vector3 start, Vector3 mid, Vector3 end)
        {
            _collider.enabled = false;
            _rigidBody.useGravity = false;
            // The vault runs at 6; this local leaves the slides' own speed of 5 as it is.
            float slideSpeed = 6.0f;
            // The vault has three linear legs at 6 units per second: to start, to mid, then to
            // end. E.g. a player 1 unit from start, with start-to-end 3 units, gives legs of 1/6
            // s, 0.25 s and 0.25 s.
            var seq = DOTween.Sequence();
            seq.AppendCallback(ObstacleStartCallback);
            // The vault moves the rigidbody, while slides move the transform.
            seq.Append(_rigidBody.DOMove(start, CalculateTime(transform.position, start, slideSpeed)).SetEase(Ease.Linear));
            seq.AppendCallback(ObstacleMidCallback);
            seq.Append(_rigidBody.DOMove(mid, CalculateTime(start, mid, slideSpeed)).SetEase(Ease.Linear));
            seq.AppendCallback(ObstacleMidSecondCallBack);
            seq.Append(_rigidBody.DOMove(end, CalculateTime(mid, end, slideSpeed)).SetEase(Ease.Linear));
            seq.AppendCallback(ObstacleEndCallBack);
            seq.AppendInterval(0.25f);
            seq.AppendCallback(CoolDownReset);
        }
        void ObstacleStartCallback()
        {
            _playerBase.CanPlayerRotate = true;
            _animator.SetTrigger("ObstacleJump");
        }
        void ObstacleMidCallback()
        {
            _animator.SetTrigger("ObstacleJumpLong");
            // The int overload of Random.Range excludes the upper bound, so the value is 0, 1 or
            // 2.
            _animator.SetInteger("ObstacleRandom", Random.Range(0, 3));
            _animator.SetBool("ObstacleJumpShotgun", true);
        }
        void ObstacleMidSecondCallBack()
        {
            _animator.SetBool("ObstacleJumpShotgun", false);
            _playerBase.CanPlayerRotate = true;
        }
        void ObstacleEndCallBack()
        {
            // Gravity returns before the death check, so a dead player still falls; the main
            // collider waits for CoolDownReset 0.25 s later.
            _rigidBody.useGravity = true;

            if (_playerBase.PlayerState == PlayerBase.State.Dead)
                return;

            // A dead player raises no exit event and keeps the extra colliders as the dive start
            // set them.
            _playerBase.Events.EventOnExitObstacle();
            ToggleColliders();
        }

        void SlideStartCallback()
        {
            _animator.SetBool("ObstacleSlide", true);
            _animator.SetTrigger("DoSlide");
            _playerBase.CanPlayerRotate = true;
        }
        void SlideMidCallback()
        {
            _animator.SetBool("ObstacleSlide", false);
            _playerBase.CanPlayerRotate = true;
        }

        void SlideEndCallback()
        {
            // As with the vault, a dead player gets the collider and gravity back but no exit
            // event and no collider flip.
            _collider.enabled = true;
            _rigidBody.useGravity = true;
            if (_playerBase.PlayerState == PlayerBase.State.Dead)
                return;
            _playerBase.Events.EventOnExitSlide();
            ToggleColliders();
        }

        #endregion

        #region Angle Calculators

        //calculates a 2d angle between crosshair and player.
        Vector2 CrosshairAngleDot(Vector3 playerPosition, Vector3 crosshairPostiion, Vector3 playerForward, Vector3 playerRight, Vector3 playerUp)
        {
            // Both points are flattened to y 0. For an upright, unrotated player the two dot
            // products reduce to -dx and dz of the flat direction, so a target straight ahead
            // gives (0, 1) and one to the right gives (-1, 0); a zero direction normalizes to (0,
            // 0).
            crosshairPostiion.y = 0;
            playerPosition.y = 0;
            var direction = crosshairPostiion - playerPosition;

            float upValue = Vector3.Dot(playerUp, Vector3.Cross(direction, playerForward));
            float rightvalue = Vector3.Dot(playerUp, Vector3.Cross(direction, playerRight));
            return new Vector2(upValue, rightvalue).normalized;
        }

        float CalculateTime(Vector3 start, Vector3 end, float speed)
        {
            // Seconds needed to cover the gap at speed units per second; speed must be non-zero.
            return Vector3.Distance(start, end) / speed;
        }
        float SignedAngle(Vector3 target)
        {
            float angle = Vector3.Angle(this.transform.position.OnlyXZHeightOne(), target.OnlyXZHeightOne());
            // Headings come from Atan2(x, z), so 0 is +Z and 90 is +X. DeltaAngle then gives the
            // shortest turn from facing to target, between -180 and 180; e.g. facing +Z with the
            // target on +X gives 90.
            Vector3 aDir = this.transform.rotation * Vector3.forward;
            Vector3 bDir = target.OnlyXZHeightOne() - transform.position.OnlyXZHeightOne();
            float aAngle = Mathf.Atan2(aDir.x, aDir.z) * Mathf.Rad2Deg;
            float bAngle = Mathf.Atan2(bDir.x, bDir.z) * Mathf.Rad2Deg;

            float signed = Mathf.DeltaAngle(aAngle, bAngle);

            if (signed < 0.0f)
            {
                _resultNegativeAngle = signed;
                _resultPositiveAngle = 360 + signed;
            }
            else
            {
                _resultNegativeAngle = -360 + signed;
                _resultPositiveAngle = signed;
            }
            return signed;
        }

        // return the hit point of the sphere / capsule cast (normalized direction multiplied by distance + start position)
        static Vector3 SphereOrCapsuleCastCenterOnCollision(Vector3 origin, Vector3 directionCast, float hitInfoDistance)
        {
            // Gives the swept sphere's centre at contact, the origin plus the unit direction times
            // the distance travelled, rather than hit.point.
            return origin + (directionCast.normalized) * hitInfoDistance;
        }

        Vector3 OffsetDirection(Vector3 direction, float offset)
        {
            // Yaws about world Y. Positive offsets turn toward +X, so -10 turns the move direction
            // left and +10 turns it right.
            return Quaternion.Euler(0, offset, 0) * direction;
        }

        void CheckForCoverDirection(Vector3 moveDirection, float moveDistance)
        {
            float hitDistance = 0;
            var targetPosition = transform.position + moveDirection;
            var playerPosition = transform.position;
            targetPosition.y = 1.5f;
            // Both points are set to y 1.5, so the cast runs level at that height.
            playerPosition.y = 1.5f;

            Vector3 dir = (targetPosition - playerPosition);

            RaycastHit hit;
            Vector3 outPut = Vector3.zero;
            // A sphere cast of radius 0.25 with no range limit. When nothing is hit at 1.5, the
            // cast is repeated at 0.25 to catch anything lower.
            if (Physics.SphereCast(playerPosition, 0.25f, dir, out hit, Mathf.Infinity, _layerMask))
            {
                // outPut becomes the end point of the downward march; when both casts miss, it
                // stays at the world origin and hitDistance stays 0.
                outPut = SphereOrCapsuleCastCenterOnCollision(this.transform.position.OnlyXZHeight(), dir, hit.distance);
                Debug.DrawLine(playerPosition, outPut, Color.blue);
                hitDistance = hit.distance;
            }
            else
            {
                targetPosition.y = 0.25f;
                playerPosition.y = 0.25f;
                if (Physics.SphereCast(playerPosition, 0.25f, dir, out hit, Mathf.Infinity, _layerMask))
                {
                    outPut = SphereOrCapsuleCastCenterOnCollision(this.transform.position.OnlyXZHeight(), dir, hit.distance);
                    Debug.DrawLine(playerPosition, outPut, Color.blue);
                    hitDistance = hit.distance;
                }
            }

            //Second Ray Cast Does Detect Ledge
            Vector3 endWallPos = playerPosition;

            // Marches a downward cast from y 2.5 toward outPut in 0.25 steps, at most 41 casts.
            // Hits within 0.2 of y 0 count as floor: before any wall each one moves Start, and the
            // first other hit, higher or lower, marks the wall and sets IsBlocked. After the wall
            // only floor hits count, and each one moves End.
            endWallPos.y = 2.5f;
            bool reachedWall = false;
            bool reachedLedge = false;
            Vector3 wallPos = Vector3.zero;
            for (int i = 0; i <= 40; i++)
            {
                RaycastHit hitDown;
                if (Physics.SphereCast(endWallPos, 0.25f, -Vector3.up, out hitDown, Mathf.Infinity, _layerMask))
                {
                    if (!reachedWall)
                    {
                        if (hitDown.point.y < 0.2f && hitDown.point.y > -0.2f)
                        {
                            Debug.DrawRay(hitDown.point, Vector3.up / 2, Color.red);
                            wallPos = hitDown.point;
                            //Start of cover
                            _cover.Start = hitDown.point;
                            _cover.IsValid = true;
                        }
                        else
                        {
                            Debug.DrawRay(hitDown.point, Vector3.up / 2, Color.green);
                            reachedWall = true;
                            _cover.IsBlocked = true;
                        }
                    }
                    else
                    {
                        if (hitDown.point.y < 0.2f)
                        {
                            if (hitDown.point.y > -0.2f)
                            {
                                Debug.DrawRay(hitDown.point, Vector3.up / 2, Color.red);
                                wallPos = hitDown.point;
                                //End of cover
                                _cover.End = hitDown.point;
                                _cover.HasEndCover = true;
                                _cover.IsValid = true;
                            }
                        }
                    }
                }

                endWallPos = Vector3.MoveTowards(endWallPos, outPut, 0.25f);

                // The march stops once the flat distance to the latest floor point passes the
                // horizontal hit distance or moveDistance. E.g. a wall hit at about 1.0 and half a
                // unit thick: floor up to about 0.75 sets Start, the casts at 1.0 and 1.25 hit the
                // wall, and floor at 1.5 sets End. Since 1.5 > 1.0, the march ends with Length
                // 1.5. With no floor past the wall, all 41 casts run and Length stays at Start's
                // distance.
                var distance = Vector3.Distance(playerPosition.OnlyXZHeight(), wallPos.OnlyXZHeight());
                _cover.Length = distance;
                if (distance > hitDistance)
                {
                    reachedLedge = true;
                }

                if (distance > moveDistance)
                {
                    reachedLedge = true;
                }
                if (reachedLedge)
                {
                    return;
                }
            }
        }

        #endregion

        #endregion
    }
}
