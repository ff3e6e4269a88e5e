// Stand-in for Unity's UnityEngine.UI.Slider, Toggle, Dropdown, ScrollRect and Scrollbar: values are kept
// (Slider clamped to its range and rounded when wholeNumbers, Dropdown clamped to its options) and
// onValueChanged of Slider, Toggle and Dropdown is invoked whenever a value changes; Scrollbar is only a type.
// Nothing is laid out or drawn.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [System.Serializable] public class SliderEvent : UnityEvent<float> { }

        float m_MinValue, m_MaxValue = 1f, m_Value;
        bool m_WholeNumbers;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float minValue { get => m_MinValue; set { if (m_MinValue == value) return; m_MinValue = value; Set(m_Value); } }
        public float maxValue { get => m_MaxValue; set { if (m_MaxValue == value) return; m_MaxValue = value; Set(m_Value); } }
        public virtual float value { get => m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; set => Set(value); }

        protected virtual void Set(float input, bool sendCallback = true)
        {
            float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_WholeNumbers) v = Mathf.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            if (sendCallback) onValueChanged.Invoke(v);
        }
    }

    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [System.Serializable] public class ToggleEvent : UnityEvent<bool> { }

        bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn { get => m_IsOn; set => Set(value); }

        void Set(bool value, bool sendCallback = true)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (sendCallback) onValueChanged.Invoke(m_IsOn);
        }

        void InternalToggle()
        {
            if (!IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) InternalToggle();
        }

        public virtual void OnSubmit(BaseEventData eventData) => InternalToggle();
    }

    public class Dropdown : Selectable, IPointerClickHandler, ISubmitHandler, ICancelHandler
    {
        [System.Serializable] public class DropdownEvent : UnityEvent<int> { }

        readonly List<string> m_Options = new List<string>();
        int m_Value;
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        public int value { get => m_Value; set => Set(value); }

        void Set(int input, bool sendCallback = true)
        {
            if (input == m_Value || m_Options.Count == 0) return;
            m_Value = Mathf.Clamp(input, 0, m_Options.Count - 1);
            if (sendCallback) onValueChanged.Invoke(m_Value);
        }

        /// <summary>
        /// Both RefreshShownValue here and the click and submit handlers below have empty bodies in
        /// this stub, unlike Unity, where RefreshShownValue updates the caption and a left click or
        /// submit opens the option list.
        /// </summary>
        public void RefreshShownValue() { }

        public void AddOptions(List<string> options) { m_Options.AddRange(options); }
        public void ClearOptions() { m_Options.Clear(); m_Value = 0; }

        public virtual void OnPointerClick(PointerEventData eventData) { }
        public virtual void OnSubmit(BaseEventData eventData) { }
    }

    public class Scrollbar : Selectable { }

    // The normalized position is kept as set (not clamped, as with elastic movement).
    public class ScrollRect : UIBehaviour
    {
        public float verticalNormalizedPosition { get; set; } = 1f;
    }
}
