/*
 * Rotates the sun light with the mouse while the left button is held, tracking cursor movement
 * from frame to frame.
 */
using UnityEngine;

class SunMover : MonoBehaviour
{

    public Transform sunLight;

    private Vector3 lastCoord;

    #region Methods
    public void Start()
    {
        lastCoord = Input.mousePosition;
    }

    public void Update()
    {
        Vector3 currCoord = Input.mousePosition;
        Vector3 diffVec = currCoord - lastCoord;
        // Stored every frame, even with the button up, so a new press doesn't apply a jump from
        // motion made while released.
        lastCoord = currCoord;

        if (Input.GetMouseButton(0))
        {
            sunLight.Rotate(0, diffVec.x * 0.1f, 0, Space.World);
            sunLight.Rotate(diffVec.y * 0.1f, 0, 0, Space.World);
        }
    }
    #endregion
}
