/*
 * Sets the label text on one weapon category heading.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponItemNameBaseUI : MonoBehaviour
{
    [SerializeField] private Text _nameText;

    public void SetText(string text)
    {
        _nameText.text = text;
    }
}
