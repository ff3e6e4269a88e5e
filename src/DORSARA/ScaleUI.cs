/*
 * Holds a RectTransform reference and declares no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORSARA
{
    public class ScaleUI : MonoBehaviour
    {
        public RectTransform _rectTransform;
        
    }
}
