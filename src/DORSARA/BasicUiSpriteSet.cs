/*
 * Component that only holds one UI Image reference in image.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORSARA
{
    public class BasicUiSpriteSet : MonoBehaviour
    {

        public Image image;

    }
}
