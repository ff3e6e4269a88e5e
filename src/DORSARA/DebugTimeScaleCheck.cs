/*
 * Logs the current Time.timeScale once, when the object starts.
 */
using UnityEngine;

namespace DORSARA {
    public class DebugTimeScaleCheck : MonoBehaviour {
        // Use this for initialization
        void Start() {
            Debug.Log("TIMESCALE CHECK <<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<" + Time.timeScale);
        }
    }
}
