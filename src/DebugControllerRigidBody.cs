/*
 * Eases a rigidbody's velocity toward player 0's Rewired MoveX and MoveY axes, scaled by
 * _moveSpeed.
 */
using UnityEngine;

public class DebugControllerRigidBody : MonoBehaviour
{
    private Rewired.Player _playerController;
    private Vector3 _moveAxis;
    private Rigidbody _rb;

    public float _moveSpeed = 1f;

    Vector3 velocity = Vector3.zero;
    public float smoothTime = 0.3F;

    // Start is called before the first frame update
    private void Start()
    {
        _playerController = Rewired.ReInput.players.GetPlayer(0);
        _rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    private void FixedUpdate()
    {
        _moveAxis.x = _playerController.GetAxis("MoveX") * _moveSpeed;
        _moveAxis.z = _playerController.GetAxis("MoveY") * _moveSpeed;

        // The target's y stays 0, so vertical velocity is damped too; for example, MoveX 1 with
        // speed 5 aims at (5, 0, 0).
        _rb.velocity = Vector3.SmoothDamp(_rb.velocity, _moveAxis, ref velocity, smoothTime);
    }
}
