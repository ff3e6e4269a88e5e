// Stand-in for the EZ Camera Shake package (EZCameraShake): the scripts only import the namespace; this marker type declares it.
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
    }
}
