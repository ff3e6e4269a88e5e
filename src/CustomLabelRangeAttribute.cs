/*
 * Stores a min, a max and a label text for an inspector property drawer to read.
 */
using UnityEngine;

public class CustomLabelRangeAttribute : PropertyAttribute
{
    public float min;

    public float max;

    public string labeltext;

    public CustomLabelRangeAttribute(float min, float max, string labeltext )
    {
        this.min = min;
        this.max = max;
        this.labeltext = labeltext;
    }
}
