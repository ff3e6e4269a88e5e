/*
 * Holds a move flag and a target position; Start does nothing.
 */
using UnityEngine;

namespace DORSARA
{
    public class DisablePS4Base : MonoBehaviour
    {

        public bool MoveToPosition;
        public Vector3 Position;

        // Use this for initialization
        void Start ()
        {
          

        }
    }
}
