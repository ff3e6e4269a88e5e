/*
 * Wraps a UI Slider with a name label and a value label. Setting Value moves the slider, and
 * Update writes the slider's value, rounded to a whole number, into the value text every frame, so
 * the number also follows dragging.
 */
using BitStrap;
using UnityEngine;
using UnityEngine.UI;

public sealed class UiSliderValue : MonoBehaviour
{
    [SerializeField] private Slider _slider;
    [SerializeField] private Text _nameText;
    [SerializeField] private Text _valueText;
    private float _value;

    public float Value
    {
        get => _value;

        set
        {
            _value = value;
            UpdateValueFill(value, 1f);
        }
    }

    public float tempValue;

    private void UpdateValueFill(float value, float time)
    {
        _slider.value = value;
    }

    void Update()
    {
        _valueText.text = Mathf.RoundToInt(_slider.value).ToString();
    }

    public void SetSliderName(string name)
    {
        _nameText.text = name;
    }

    [Button]
    public void SetNewValue()
    {
        Value = tempValue;
    }
}
