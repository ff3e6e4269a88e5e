/*
 * Moves a Rigidbody from Rewired player 0's MoveX and MoveY. Update reads the axes and feeds
 * smoothed local input to the animator, and FixedUpdate smooth-damps the axes into the body's
 * velocity. Pressing Fire1 starts an obstacle move straight toward `target` at speed 4. The move
 * ends once the distance starts growing again, which re-enables the collider and fires
 * "ObstacleEnd". `isObstacle` and `desiredVelocity` are shared between Update and FixedUpdate.
 */
using Rewired;
using DORSARA;
using UnityEngine;

public class PlayerControl : MonoBehaviour {
    private Player _playerController;

    private Vector3 _moveAxis;

    public Collider _collider;
    private Vector3 smoothVelocityLastFrame;

    [SerializeField] private Animator _animator;
    private Vector3 _input;
    [Range(0,1), SerializeField] protected float smoothTime = 0.3f;
    [Range(0,1), SerializeField] protected float smoothTimeVelocity = 0.3f;

    protected Vector3 _moveBlend;
    protected Vector3 _moveInput;
    protected Vector3 _velocity;

    /// <summary>
    /// Fixed at 1, so the raw axes pass through unscaled.
    /// </summary>
    private float _moveSpeed = 1f;
    [SerializeField] [Range(0,10)] protected float moveSpeed = 4f;
    [Range(1, 4), SerializeField] protected float gravityMultiplier = 2f;
    [SerializeField] protected Rigidbody _rigidBody;

    float xVelocity, yVelocity;
    float xVelocitySpeed, yVelocitySpeed;
    
    /// <summary>
    /// Speed of the obstacle move toward `target`.
    /// </summary>
    private float speed = 4;

    public Transform target;

    private Vector3 desiredVelocity;
    /// <summary>
    /// Set to infinity on each press, so the first obstacle frame can never end the move.
    /// </summary>
    private float lastSqrMag = 0;

    private Vector3 lastLeftStickInputAxis;
    private Vector3 leftStickInputAxis;

    private bool isObstacle;

    /// <summary>
    /// Editor Reset fills the Animator and Rigidbody from the same GameObject.
    /// </summary>
    private void Reset() {
        _animator = GetComponent<Animator>();
        _rigidBody = GetComponent<Rigidbody>();
    }

    private void Start() {
        _playerController = ReInput.players.GetPlayer(0);
    }

    private void Update() {
        _moveAxis.x = _playerController.GetAxis("MoveX") * _moveSpeed;
        _moveAxis.z = _playerController.GetAxis("MoveY") * _moveSpeed;

        UpdateMove();
        
        if (_playerController.GetButtonDown("Fire1")) {
            ButtonPressed();
        }

        if (isObstacle) {
            float sqrMag = (target.position - transform.position).sqrMagnitude;
            // World-space velocity times 8, so a move of 4 straight along +Z gives Z 32 on the
            // animator.
            Vector3 velocity = desiredVelocity * 8;
            Debug.Log(_rigidBody.velocity);
            _animator.SetFloat("X", velocity.x);
            _animator.SetFloat("Z", velocity.z);

            // The move ends on the first frame the squared distance grows, that is, after passing
            // the target: 64, 36, 16, 4, then 9 ends it.
            if (sqrMag > lastSqrMag) {
                desiredVelocity = Vector3.zero;
                isObstacle = false;
                _collider.enabled = true;
                _animator.SetTrigger("ObstacleEnd");
            }

            lastSqrMag = sqrMag;
        }
    }

    private void FixedUpdate() {
        MoveFixed();
    }

    private void MoveFixed() {
        // Smooths the axes rather than the velocity, with `smoothTimeVelocity`; axes of (1,0) with
        // moveSpeed 4 settle at a velocity of (4,0,0).
        Vector3 smoothAxis = new Vector3(Mathf.SmoothDamp(smoothVelocityLastFrame.x, _moveAxis.x, ref xVelocitySpeed, smoothTimeVelocity), 0,
            Mathf.SmoothDamp(smoothVelocityLastFrame.z, _moveAxis.z, ref yVelocitySpeed, smoothTimeVelocity));
        Vector3 velocity = smoothAxis*moveSpeed;
        if (!isObstacle) {
            // Setting the whole velocity also sets its vertical part to 0 each physics step.
            _rigidBody.velocity = velocity;
        }
        else {
            _rigidBody.velocity = desiredVelocity;
        }
        smoothVelocityLastFrame = smoothAxis;
    }

    private void UpdateMove() {
        _input = transform.InverseTransformDirection(_moveAxis.x, 0f, _moveAxis.z);
        
        leftStickInputAxis = new Vector2(_input.x, _input.z);

        leftStickInputAxis = new Vector2(
            Mathf.SmoothDamp(lastLeftStickInputAxis.x, leftStickInputAxis.x, ref xVelocity, smoothTime),
            Mathf.SmoothDamp(lastLeftStickInputAxis.y, leftStickInputAxis.y, ref yVelocity, smoothTime));

        // During an obstacle move Update writes the animator values, so input smoothing continues
        // but is not shown.
        if (!isObstacle) {
            _animator.SetFloat("X", leftStickInputAxis.x);
            _animator.SetFloat("Z", leftStickInputAxis.y);
        }

        lastLeftStickInputAxis = leftStickInputAxis;
    }
    
    private void ButtonPressed() {
        lastSqrMag = Mathf.Infinity;
        Vector3 velocity = (target.position - transform.position).normalized;
        velocity *= speed;
        desiredVelocity = velocity;
        isObstacle = true;
    }
}
