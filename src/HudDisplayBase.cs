/*
 * Abstract HUD base whose Show and Hide turn the main CanvasGroup fully on or off instantly,
 * without tweening.
 */
using BitStrap;
using DG.Tweening;
using UnityEngine;

public abstract class HudDisplayBase : MonoBehaviour
{
    [SerializeField] protected RectTransform _mainRectTransform;
    [SerializeField] protected CanvasGroup _MainCanvasGroup;

    public float ShowPositionX;
    public float HidePositionX;

    [Button]
    public void Show()
    {
        _MainCanvasGroup.alpha = 1f;
    }

    [Button]
    public void Hide()
    {
        _MainCanvasGroup.alpha = 0f;
    }
}
