/*
 * Animates a stats label so its value counts up from zero. The UpdateValueSlow methods fade the
 * canvas in, set the label, store the target value and start the matching coroutine. Each
 * coroutine steps the text up to the target over about _fillTime real seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SliderLevelStats : MonoBehaviour
{
    [SerializeField]
    private int _value;
    private float _valueFloat;
    [SerializeField]
    private CanvasGroup _canvasGroup;
    [SerializeField]
    private float _fillTime = 1f;

    public Text _nameText;
    public Text _valueText;

    public int Value
    {
        get { return _value; }
        set { _value = value; }
    }

    public float ValueFloat
    {
        get { return _valueFloat; }
        set { _valueFloat = value; }
    }

    public void Fade(float value, float time)
    {
    }

    public void UpdateValueSlow(int value, string name)
    {
        _canvasGroup.DOFade(1, 1f).SetUpdate(true);
        _nameText.text = name;
        Value = value;
        // The coroutine is started by its name as a string, so renaming the method would silently
        // stop the animation.
        StartCoroutine("UpdadeMeter");
    }
    
    public void UpdateValueSlowFloat(float value, string name)
    {
        _canvasGroup.DOFade(1, 1f).SetUpdate(true);
        _nameText.text = name;
        _valueFloat = value;
        StartCoroutine("UpdadeMeterFloat");
    }

    private System.Collections.IEnumerator UpdadeMeter()
    {
        int points = 0;
        // The wait per step is _fillTime / Value, and the loop runs Value + 1 times. For example,
        // with Value 5 and _fillTime 1, each step waits 0.2s and the text shows 0 through 5, which
        // takes about 1.2s.
        float holdTime = _fillTime / Value;

        for (int i = 0; i <= Value; i++)
        {
            _valueText.text = points.ToString();
            points += 1;

            yield return new WaitForRealSeconds(holdTime);
        }
    }

    private System.Collections.IEnumerator UpdadeMeterFloat()
    {
        int points = 0;
        // The loop has a fixed 11 steps, from 0% to 100% of the value in tenths, so each step
        // waits _fillTime/10.
        float holdTime = _fillTime / 10;
 
        float TempTime = 0;
        for (int i = 0; i <= 10; i++)
        {
            TempTime = Mathf.Lerp(0, _valueFloat, points*0.1f);
            
            float minutes = Mathf.Floor(TempTime/60);
            float seconds = TempTime%60;
            // Shows the value as minutes and seconds. For example, 75.5 becomes 1 minute and 15.5
            // seconds, so the text reads "01:15.50".
            _valueText.text = string.Format("{0:00}:{1:00.00}", minutes, seconds);
            
            points += 1;

            yield return new WaitForRealSeconds(holdTime);
        }
    }
}
