using UnityEngine;
using UnityEngine.UI;

public class DebugAngleVector : MonoBehaviour
{
    public Transform cube;

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // vector player-to-cube
        Vector3 heading = transform.position - cube.position;

        // Both dot products scale with the heading length. Normalizing the pair keeps only their
        // ratio and gives zero if both are zero.
        float dotup = Vector3.Dot(cube.up, Vector3.Cross(heading, cube.forward));      // up-down
        float dotleft = Vector3.Dot(cube.up, Vector3.Cross(heading, cube.right));      // left-right

        // 2D vector that contains the up-down/left-right angle
        Vector2 angles = new Vector2(dotup, dotleft).normalized;
    }

    /// <summary>
    /// Returns the raw cross product, not an angle. Its length grows with distance to the crosshair
    /// and with the sine of the angle.
    /// </summary>
    public static Vector3 CalculateCrosshairSigned(
        Vector3 crosshairPosition,
        Vector3 playerPosition,
        Vector3 forward)
    {
        // vector player-to-cube
        Vector3 toCube = new Vector3(crosshairPosition.x, crosshairPosition.y, crosshairPosition.z) - playerPosition;

        // Angle from our forward vector to cube
        float angle = Vector3.Angle(toCube, forward);

        // Cross product from source to
        // returns a vector orthogonal to both the source and target
        // Z will be positive if the cross product is right, and
        // negative if the cross product is left
        Vector3 cross = Vector3.Cross(toCube, forward);
        float dot = AngleSigned(toCube, forward, Vector3.up);

        return cross;
    }

    /// <summary>
    /// Rotates the stick direction by the camera yaw. Needs a camera tagged MainCamera, or
    /// Camera.main is null.
    /// </summary>
    public static Vector3 UpdateMovementAnimation(Vector3 leftInputAxis, Vector3 forward, ref Vector3 lastLeftStickInputAxis)
    {
        // Get the angle between the forward and the direction of the player
        float angle = SignedAngle(new Vector3(leftInputAxis.x, 0, leftInputAxis.z), forward);
        // Maps -180..180 to a clockwise 0..360. For example, right input gives -90, which becomes
        // 90. Zero becomes 360, which has the same sine and cosine.
        if (angle < 0)
        {
            angle *= -1;
        }
        else
        {
            angle = 360 - angle;
        }

        // We want to update the movement angle as the player turns while
        // in a movement animation so let's get the camera axis angle and
        // add it to the player's movement angle.
        angle += Camera.main.transform.eulerAngles.y;

        // Convert the angle to radians and set the input axes appropriately
        float angleInRadians = Mathf.Deg2Rad * angle;
        // Zero input skips the rewrite, so a released stick stays zero instead of turning into a
        // unit vector.
        if ((leftInputAxis.x != 0 || leftInputAxis.z != 0))
        {
            leftInputAxis.x = Mathf.Sin(angleInRadians);
            leftInputAxis.z = Mathf.Cos(angleInRadians);
        }

        lastLeftStickInputAxis = leftInputAxis;
        return leftInputAxis;
    }

    /// <summary>
    /// Mathf.Sign returns 1 for zero, so collinear vectors give a positive result, and opposite
    /// vectors give 180.
    /// </summary>
    public static float SignedAngle(Vector3 a, Vector3 b)
    {
        return Vector3.Angle(a, b) * Mathf.Sign(Vector3.Cross(a, b).y);
    }

    /// <summary>
    /// Atan2 of the cross product projected on n and the dot product gives -180..180. Vector
    /// lengths cancel out.
    /// </summary>
    public static float AngleSigned(Vector3 v1, Vector3 v2, Vector3 n)
    {
        return Mathf.Atan2(
            Vector3.Dot(n, Vector3.Cross(v1, v2)),
            Vector3.Dot(v1, v2)) * Mathf.Rad2Deg;
    }
}
