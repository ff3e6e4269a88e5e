/*
 * Smoothly follows a rigidbody across the XZ plane while holding the camera at height 10.
 */
using UnityEngine;

public class DebugCameraFollow : MonoBehaviour
{
    public Rigidbody _rb;

    /// <summary>
    /// SmoothDamp's running speed, which must persist between frames.
    /// </summary>
    Vector3 velocity = Vector3.zero;
    public float smoothTime = 0.3F;

    // Start is called before the first frame update
    void Start()
    {
    }

    void LateUpdate()
    {
        transform.position = Vector3.SmoothDamp(new Vector3(transform.position.x, 10, transform.position.z), new Vector3(_rb.position.x, 10, _rb.position.z), ref velocity, smoothTime);
    }
}
