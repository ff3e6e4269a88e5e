/*
 * Adds an inspector button that only logs that the level ended.
 */
using UnityEngine;

namespace DORSARA
{
    public class DebugStuff : MonoBehaviour
    {
        //DEBUG STUFF
        [BitStrap.Button]
        public void EndLevel()
        {
            Debug.Log("Level Ended");
        }
    }
}
