/*
 * Exposes a single point count on a scene object, editable in the inspector.
 */
using INab.WeaponSystem;
using UnityEngine;

namespace Assets.Scripts.Data
{
    public class DebugPlayerPoints : MonoBehaviour
    {
        public int Points;
    }
}
