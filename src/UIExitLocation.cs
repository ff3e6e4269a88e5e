using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Exit Indicator Class
/// Shows Arrow at edge of the screen to indidcate the direction 
/// that needs to be followed when no enemies are alive.
/// </summary>
public class UIExitLocation : MonoBehaviour
{
    public Image arrow;
    public Image arrow_off;
    public Image arrow_on;

    public CanvasGroup _CanvasGroupLocation;

    public RectTransform _RectTransform;
    Vector3 scaleNew; 

    /// <summary>
    /// Applies one uniform scale to all three axes, e.g. 0.5 halves the element in every direction.
    /// </summary>
    public void ScaleObject(float scale)
    {
        scaleNew.x = scale;
        scaleNew.y = scale;
        scaleNew.z = scale;
        _RectTransform.localScale = scaleNew;
    }
}
