/*
 * Tweens a UI Slider towards a target value with DOTween. Every frame, Update writes the slider's
 * current value into a Text, formatted by ValueType: OverFloat and Null show the raw float,
 * OverInt and UnderInt show a rounded integer, and UnderTimer shows minutes and seconds.
 * SliderEnded is a virtual hook that runs when a tween completes, and subclasses may override it
 * and Update.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using BitStrap;
namespace DORSARA
{
    [RequireComponent(typeof(Slider))]
    public class SliderUICounter : MonoBehaviour
    {

        [SerializeField]
        protected Slider Slider;

        [SerializeField]
        protected Text SliderValueText;

        public LevelObjectiveBase.Type ValueType;

        private void Reset()
        {
            Slider = GetComponent<Slider>();
        }

        /// <summary>
        /// The slider max grows to end when end exceeds maxValue, so the tween is never clamped
        /// short. The tween lasts time seconds.
        /// </summary>
        public virtual void CountSliderUp(float start, float end, float time, float maxValue)
        {
            if (end > maxValue)
            {
                Slider.maxValue = end;
            }
            else
            {
                Slider.maxValue = maxValue;
            }
            Slider.DOValue(end, time).OnComplete(SliderEnded);
        }

        /// <summary>
        /// Adjusts maxValue the same way as CountSliderUp, but the zero-duration tween sets end at
        /// once.
        /// </summary>
        public virtual void SetCountSliderUp(float start, float end, float time, float maxValue)
        {
            if (end > maxValue)
            {
                Slider.maxValue = end;
            }
            else
            {
                Slider.maxValue = maxValue;
            }
            Slider.DOValue(end, 0.0f).OnComplete(SliderEnded);
        }

        protected virtual void SliderEnded()
        {

        }

        protected virtual void Update()
        {

            if (ValueType == LevelObjectiveBase.Type.OverFloat ||
                ValueType == LevelObjectiveBase.Type.Null)
            {
                SliderValueText.text = Slider.value.ToString();
            }
            else
           if (ValueType == LevelObjectiveBase.Type.OverInt ||
                ValueType == LevelObjectiveBase.Type.UnderInt)
            {
                // Convert.ToInt32 rounds halves to even, so a value of 2.5 shows as 2 and 3.5
                // shows as 4.
                SliderValueText.text = System.Convert.ToInt32(Slider.value).ToString();
            }
            else
           if (ValueType == LevelObjectiveBase.Type.UnderTimer)
            {
                // Any ValueType not matched above leaves the text unchanged this frame.
                SliderValueText.text = UpdateLevelTimer(Slider.value);
            }
        }

        private string UpdateLevelTimer(float time)
        {
            // For 125.7 seconds, minutes is 2 and seconds is floor(5.7), which is 5, giving
            // "02:05".
            int minutes = Mathf.FloorToInt(time / 60);
            int seconds = Mathf.FloorToInt(time - minutes * 60);
            return string.Format("{0:00}:{1:00}", minutes, seconds);
        }


    }
}
