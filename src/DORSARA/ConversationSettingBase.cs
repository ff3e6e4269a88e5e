/*
 * Holds one conversation's scene setup, read by the cutscene controller. StartFade fades a canvas
 * group in to full over two seconds, then back out over two more.
 */
using DG.Tweening;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

namespace DORSARA
{
    public class ConversationSettingBase : MonoBehaviour
    {
        public GameObject PlayableDirectors;

        public string LevelLoad;

        public string TimeDate;

        public bool IsPart;

        public GameObject PartTwo;

        /// <summary>
        /// Compared with the current level to choose which setting runs.
        /// </summary>
        public int LevelUnlockedActivate;

        public CanvasGroup Fadebetween;

        public bool firtsCamera;
        public GameObject PartTwoCamera;


        public void StartFade()
        {
            Fadebetween.DOFade(1, 2).OnComplete(FadeOutComplete);

        }
        void FadeOutComplete()
        {
            Fadebetween.DOFade(0, 2);
        }

    }
}
