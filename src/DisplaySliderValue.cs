/*
 * Writes the sibling Slider's current value, in default float formatting, into DisplayText.
 */
using BitStrap;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DORSARA;

public sealed class DisplaySliderValue : MonoBehaviour
{
    public Text DisplayText;

    public void UpdateValue()
    {
        DisplayText.text = GetComponent<Slider>().value.ToString();
    }
}
