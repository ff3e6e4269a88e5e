using UnityEngine;

/// <summary>
/// Only stores the bounds for an editor drawer. It clamps nothing itself.
/// </summary>
public class ReadOnlyRangeAttribute : PropertyAttribute
{
    public float min;

    public float max;

    public ReadOnlyRangeAttribute(float min, float max)
    {
        this.min = min;
        this.max = max;
    }
}
