/*
 * Drives a HUD panel that shows the current weapon's sprite and ammo counts. Show and Hide fade
 * the panel's CanvasGroup over half a second, and the Fast variants set alpha at once.
 * ChangeWeaponDisplay slides the panel out, swaps the sprite while it is out, and slides it back
 * in.
 */
using BitStrap;
using DG.Tweening;
using DORSARA;
using UnityEngine;
using UnityEngine.UI;

public class HudAmmoWeaponDisplayBase : MonoBehaviour
{
    [SerializeField] private Image _weaponDisplayImage;
    [SerializeField] private RectTransform _mainRectTransform;
    [SerializeField] private CanvasGroup _MainCanvasGroup;
    [SerializeField] private Text _ammoDisplayText;
    [SerializeField] private CanvasGroup _extraAmmoCanvas;
    [SerializeField] private Text _extraAmmoDisplayText;

    public float ShowPositionX;
    public float HidePositionX;
    /// <summary>
    /// Holds the incoming sprite between ChangeWeaponDisplay and the sequence callback that applies
    /// it.
    /// </summary>
    private Sprite tempSprite;
    WeaponBase _weaponBase;

    [Button]
    public void Show()
    {
        DOTween.To(() => _MainCanvasGroup.alpha, x => _MainCanvasGroup.alpha = x, 1f, .5f).SetUpdate(true);
    }

    public void ShowFast()
    {
        _MainCanvasGroup.alpha = 1f;
    }

    [Button]
    public void Hide()
    {
        DOTween.To(() => _MainCanvasGroup.alpha, x => _MainCanvasGroup.alpha = x, 0, .5f).SetUpdate(true);
    }

    public void HideFast()
    {
        _MainCanvasGroup.alpha = 0f;
    }

    public void ChangeWeaponDisplay(WeaponBase data)
    {
        tempSprite = data.WeaponItemData.UiDisplay;
        _weaponBase = data;

        Sequence mySequence = DOTween.Sequence();

        // Slides out for 0.25s, pauses 0.25s, swaps the image, then slides in for 0.25s, so the
        // swap happens while the panel sits at HidePositionX.
        mySequence.Append(_mainRectTransform.DOLocalMoveX(HidePositionX, .25f).SetUpdate(true))
            .AppendInterval(.25f).SetUpdate(false).AppendCallback(ChangeDisplayImage)
            .Append(_mainRectTransform.DOLocalMoveX(ShowPositionX, .25f).SetUpdate(true));
    }

    public void UpdateAmmoDisplay(int ammo, int clip)
    {
        _ammoDisplayText.text = clip.ToString();

        // A reserve of zero or less hides the extra-ammo group. Its text is left as it was, only
        // made invisible.
        if (ammo > 0)
        {
            _extraAmmoCanvas.alpha = 1f;
            _extraAmmoDisplayText.text = ammo.ToString();
        }
        else
        {
            _extraAmmoCanvas.alpha = 0f;
        }
    }

    private void ChangeDisplayImage()
    {
        _weaponDisplayImage.sprite = tempSprite;
    }

    void Update()
    {
    }
}
