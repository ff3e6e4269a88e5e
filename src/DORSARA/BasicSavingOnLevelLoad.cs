/*
 * On scene start, restores normal time speed and a 0.02 s physics step, then saves game
 * statistics.
 */
using UnityEngine;

namespace DORSARA
{
    public class BasicSavingOnLevelLoad : MonoBehaviour
    {
        private void Start()
        {
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            GlobalGameStatistics.Instance.SaveData();
        }
    }
}
