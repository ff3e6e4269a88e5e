/*
 * Base HUD element that fades its CanvasGroup in or out, either as a 0.5s tween or instantly, and
 * slides its RectTransform between ShowPositionX and HidePositionX over MoveTime. Slide tweens use
 * unscaled time, so they run when Time.timeScale is 0. The two-way sequences pause for MoveTime at
 * the far end and call ChangeDisplayImage there, which does nothing in this class.
 */
using BitStrap;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace _DORSARA.HUD.HeadsUpDisplayBase
{
    public class HeadsUpDisplayBase : MonoBehaviour
    {
        public float ShowPositionX;
        public float HidePositionX;
        [SerializeField] private RectTransform _mainRectTransform;
        [SerializeField] private CanvasGroup _mainCanvasGroup;
        [SerializeField] protected Text _displayText;
        /// <summary>
        /// Seconds per slide leg and per pause, so MoveOutIn and MoveInOut take three times this:
        /// 0.75s by default.
        /// </summary>
        public float MoveTime = .25f;

        [Button]
        public void Show()
        {
            DOTween.To(() => _mainCanvasGroup.alpha, x => _mainCanvasGroup.alpha = x, 1f, .5f).SetUpdate(true);
        }

        public void ShowFast()
        {
            _mainCanvasGroup.alpha = 1f;
        }

        [Button]
        public void Hide()
        {
            DOTween.To(() => _mainCanvasGroup.alpha, x => _mainCanvasGroup.alpha = x, 0, .5f).SetUpdate(true);
        }

        public void HideFast()
        {
            _mainCanvasGroup.alpha = 0f;
        }

        public void MoveOut()
        {
            _mainRectTransform.DOLocalMoveX(HidePositionX, MoveTime).SetUpdate(true);
        }

        public void MoveOutIn()
        {
            Sequence mySequence = DOTween.Sequence();

            mySequence.Append(_mainRectTransform.DOLocalMoveX(HidePositionX, MoveTime).SetUpdate(true))
                .AppendInterval(MoveTime).SetUpdate(false).AppendCallback(ChangeDisplayImage)
                .Append(_mainRectTransform.DOLocalMoveX(ShowPositionX, MoveTime).SetUpdate(true));
        }

        public void MoveIn()
        {
            // Passing UpdateType.Normal with true gives the same unscaled setting the other slide
            // tweens get from SetUpdate(true).
            _mainRectTransform.DOLocalMoveX(ShowPositionX, MoveTime).SetUpdate(UpdateType.Normal, true);
        }

        public void MoveInOut()
        {
            Sequence mySequence = DOTween.Sequence();

            mySequence.Append(_mainRectTransform.DOLocalMoveX(ShowPositionX, MoveTime).SetUpdate(true))
                .AppendInterval(MoveTime).SetUpdate(false).AppendCallback(ChangeDisplayImage)
                .Append(_mainRectTransform.DOLocalMoveX(HidePositionX, MoveTime).SetUpdate(true));
        }

        private void ChangeDisplayImage()
        {
        }
    }
}
