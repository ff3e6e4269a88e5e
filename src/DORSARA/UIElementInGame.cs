using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DORSARA
{
    public class UIElementInGame : MonoBehaviour
    {
        bool _visible = false;

        [SerializeField]
        private CanvasGroup _canvasGroup;

        private bool _doFade;

        /// <summary>
        /// Snaps alpha to 0 or 1 immediately.
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                if (!value)
                {
                    StopCoroutine("OnFade");
                    _canvasGroup.alpha = 0;

                }
                else
                if (value)
                {

                    _canvasGroup.alpha = 1.0f;
                }
            }
        }

        /// <summary>
        /// Hiding is instant and stops a running fade. Showing starts OnFade, which raises alpha
        /// by 0.2 per frame and reaches 1 in five frames from zero. Setting true again starts
        /// another coroutine.
        /// </summary>
        public bool FadeVisible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                if (!value)
                {
                    StopCoroutine("OnFade");
                    _canvasGroup.alpha = 0;

                }
                else
                if (value)
                {
                    StartCoroutine("OnFade");
                }
            }
        }

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            // The slower 0.05 per frame ramp runs only while _doFade is set.
            if (_doFade)
            {
                if (_canvasGroup.alpha < 1.0f)
                {
                    _canvasGroup.alpha += 0.05f;
                }

            }
        }

        IEnumerator OnFade()
        {
            while (_canvasGroup.alpha < 1.0f)
            {
                _canvasGroup.alpha += 0.2f;
                yield return null;
            }
        }

    }
}
