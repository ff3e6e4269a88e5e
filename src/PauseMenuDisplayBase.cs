/*
 * Shows or hides one pause-menu panel over 0.1s on unscaled time, so it still animates when
 * Time.timeScale is 0. It fades the CanvasGroup, toggles interaction and raycast blocking, and
 * slides the panel between local x 0 and 1400.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public sealed class PauseMenuDisplayBase : MonoBehaviour
{
    [SerializeField] private CanvasGroup _canvasGroup;
    [SerializeField] private RectTransform _rectTransform;
    [SerializeField] private GameObject _firstSelected;

    private float timeTransition = .1f;

    /// <summary>
    /// Unity calls this when the component is added or reset in the editor, filling both references
    /// from the same object.
    /// </summary>
    private void Reset()
    {
        _canvasGroup = GetComponent<CanvasGroup>();
        _rectTransform = GetComponent<RectTransform>();
    }

    public void Show()
    {
        DOTween.To(() => _canvasGroup.alpha, x => _canvasGroup.alpha = x, 1f, timeTransition).SetUpdate(true);

        _canvasGroup.interactable = true;
        _canvasGroup.blocksRaycasts = true;

       _rectTransform.DOLocalMoveX(0, timeTransition).SetUpdate(true);

        // Clearing first makes selection events fire even if _firstSelected was already selected.
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(_firstSelected);
    }

    public void Hide()
    {
        
        EventSystem.current.SetSelectedGameObject(null);
        DOTween.To(() => _canvasGroup.alpha, x => _canvasGroup.alpha = x, 0f, timeTransition).SetUpdate(true);

        _canvasGroup.interactable = false;
        _canvasGroup.blocksRaycasts = false;

        _rectTransform.DOLocalMoveX(1400, timeTransition).SetUpdate(true);
    }
}
