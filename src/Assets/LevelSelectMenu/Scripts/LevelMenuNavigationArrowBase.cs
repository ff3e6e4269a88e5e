/*
 * Drives one level-menu navigation arrow with DOTween: shows or hides it through its CanvasGroup
 * alpha and slides or jolts it along local X. SetPosition records a start X, and SelectionMove
 * snaps back to that X before punching, so SetPosition must run first for the punch to start from
 * a known place.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.LevelSelectMenu.Scripts
{
    public class LevelMenuNavigationArrowBase : MonoBehaviour
    {
        private bool _isVisible;
        [SerializeField] private CanvasGroup _canvasGroup;
        [SerializeField] private RectTransform _rectTransform;
        private          float                  _alphaArrow = 0.5f;
        
        private float _tempStartPosistion;

        /// <summary>
        /// Unity calls Reset only in the editor, when the component is added or reset, so these
        /// references are filled once and then serialized.
        /// </summary>
        private void Reset()
        {
            _canvasGroup = GetComponent<CanvasGroup>();
            _rectTransform = GetComponent<RectTransform>();
        }

        public bool IsVisible
        {
            get => _isVisible;
            // Visible gives alpha 0.5 and hidden gives 0. Only the alpha changes, so a hidden
            // arrow keeps its place in the layout.
            set
            {
                if (value) _canvasGroup.alpha = .5f;
                else _canvasGroup.alpha = 0f;
                _isVisible = value;
            }
        }

        public void SelectionMove(float positionX)
        {
            // A zero-duration tween snaps the arrow back to the X stored by SetPosition, so
            // repeated punches do not drift.
            _rectTransform.DOLocalMoveX(_tempStartPosistion, 0);
            _rectTransform.DOPunchPosition(new Vector3(positionX, 0, 0), 0.85f, 1);
        }
        public void SelectionMoveAdd(float positionX)
        {
            // Eases over half a second to an absolute local X. The handler passes 2500 * index ±
            // 820.
            _rectTransform.DOLocalMoveX(positionX, 0.5f);
        }

        private void FadeComplete()
        {
            _canvasGroup.DOFade(_alphaArrow, 0.5f);
        }

        public void SetPosition(float posistion)
        {
            _tempStartPosistion = posistion;
            _rectTransform.DOLocalMoveX(posistion, 0);
        }

        
    }
}
