/*
 * Sets two Text labels through write-only properties and controls a black CanvasGroup overlay.
 * Start makes the overlay fully opaque, and FadeOutBlack later tweens it to transparent after a
 * one-second wait.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

namespace DORSARA
{
    public class WeaponSelectManager : MonoBehaviour
    {
        [SerializeField]
        Text _WeaponSelectedText;

        [SerializeField]
        Text _WeaponSelectedTextTwo;

        [SerializeField]
        CanvasGroup _canvasBlackBackground;


        // Use this for initialization
        void Start()
        {
            _canvasBlackBackground.alpha = 1.0f;
         }

        // Update is called once per frame
        void Update()
        {

        }

        public string WeaponSelectedText
        {
            set
            {
                _WeaponSelectedText.text = value;
            }
        }

        public string WeaponSelectedTextTwo
        {
            set
            {
                _WeaponSelectedTextTwo.text = value;
            }
        }

        public void FadeOutBlack(float time)
        {
            StartCoroutine(FadeOutWait(time));
        }

        IEnumerator FadeOutWait(float time)
        {
            // The alpha tween starts only after this wait completes. Until then, the overlay keeps
            // its current alpha.
            yield return new WaitForRealSeconds(1.0f);

            DOTween.To(() => _canvasBlackBackground.alpha,
           (x) => _canvasBlackBackground.alpha = x,
             0.0f,
              time);
        }

        public void FadeOutUI(float time)
        {

        }

    }
}
