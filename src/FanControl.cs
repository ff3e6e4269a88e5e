/*
 * Spins the object every frame by speed degrees around each enabled local axis, since Rotate with
 * three numbers uses self space. Speed is applied per frame, not scaled by time, so the spin rate
 * rises with frame rate. When more than one axis flag is set, it logs errors every frame.
 */
using UnityEngine;

public class FanControl : MonoBehaviour
{
    [Tooltip("Rotates The X Axis Of The Object. NOTE: Only One Must Be Active At A Time")]
    public bool UseXAxis;
    [Tooltip("Rotates The Y Axis Of The Object. NOTE: Only One Must Be Active At A Time")]
    public bool UseYAxis;
    [Tooltip("Rotates The Z Axis Of The Object. NOTE: Only One Must Be Active At A Time")]
    public bool UseZAxis;
    [Tooltip("Fan Rotation Speed")]
    public float speed = 1f;

    void Update()
    {
        if (UseXAxis)
        {
             transform.Rotate(speed, 0, 0);
        }
        if (UseYAxis)
        {
            transform.Rotate(0, speed, 0);
        }
        if(UseZAxis)
        {
            transform.Rotate(0, 0, speed);
        }
        // With all three flags set, this message and all three pair messages below are logged, so
        // there are four errors per frame.
        if(UseXAxis && UseYAxis && UseZAxis)
        {
            Debug.LogError("Warning You Are Using All 3 Axis Please On Have One Selected");
        }
        if (UseXAxis && UseYAxis)
        {
            Debug.LogError("Warning You Are Using All 2 Axis Please On Have One Selected");
        }
        if (UseXAxis && UseZAxis)
        {
            Debug.LogError("Warning You Are Using All 2 Axis Please On Have One Selected");
        }
        if (UseYAxis && UseZAxis)
        {
            Debug.LogError("Warning You Are Using All 2 Axis Please On Have One Selected");
        }
    }
}
