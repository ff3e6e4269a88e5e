// Stand-in for CaronteFX's baked-animation player (CaronteFX.CRAnimation): keeps the animate flag; plays nothing.
using UnityEngine;

namespace CaronteFX
{
    public class CRAnimation : MonoBehaviour
    {
        public bool animate;
    }
}
