/*
 * Lets other code swap the sprite shown on one weapon tile.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponItemBaseUI : MonoBehaviour
{
    [SerializeField] private Image _displayImage;

    public void SetDisplayImage(Sprite sprite)
    {
        _displayImage.sprite = sprite;
    }
}
