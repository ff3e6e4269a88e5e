/*
 * Base for UI elements shown and hidden through a CanvasGroup's alpha. They change instantly
 * through IsVisible and Alpha, or over time through DOTween fades.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DORSARA
{
    public abstract class UIElementFade : MonoBehaviour
    {
        bool _isVisible = false;

        [SerializeField]
        private CanvasGroup _canvasGroup;



        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                _isVisible = value;
                _canvasGroup.alpha = !value ? 0 : 1;
            }
        }

        public void FadeIn(float time)
        {
            DOTween.To(() => _canvasGroup.alpha,
           (x) => _canvasGroup.alpha = x,
             1.0f,
              time);
            // _isVisible changes at once, before the tween ends, so IsVisible reports the target
            // state during a fade.
            _isVisible = true;
        }

        public void FadeOut(float time)
        {
            DOTween.To(() => _canvasGroup.alpha,
           (x) => _canvasGroup.alpha = x,
             0.0f,
              time);

            _isVisible = false;
        }

        public void FadeInOut(float time)
        {
            Sequence tmpSequence = DOTween.Sequence();

            tmpSequence.Append(DOTween.To(() => _canvasGroup.alpha,
           (x) => _canvasGroup.alpha = x,
             1.0f,
              time));

            tmpSequence.Append(DOTween.To(() => _canvasGroup.alpha,
           (x) => _canvasGroup.alpha = x,
             0.0f,
              time));

            // Fades to 1 and then back to 0, each over time seconds, so the whole run lasts twice
            // time. SetUpdate(false) keeps the sequence on scaled time.
            tmpSequence.Play().SetUpdate(false);

            _isVisible = false;
        }

        public float Alpha
        {
            set { _canvasGroup.alpha = value; }
        }


    }
}
