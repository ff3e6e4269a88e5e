/*
 * Spins a UI element around Z at speed degrees per second, scaled by frame time, so it stops while
 * the time scale is 0.
 */
using _DORSARA.LevelSelectMenuFinal.Scripts;
using UnityEngine;

public sealed class LoadingSpin : MonoBehaviour
{
    public float speed;
    public RectTransform _rectTransform;

    private void Update()
    {
        _rectTransform.Rotate(0.0f,0.0f,speed* Time.deltaTime);
    }
}
