using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace DORSARA
{
    /// <summary>
    /// This script controls the Info Prompt UI elements at the start of each level
    /// </summary>
    public class PlayerBaseInfoPrompt : MonoBehaviour
    {
        public GameObject PrefabInfoPromptController;

        void OnEnable()
        {
            // GlobalEventsBase.Instance must exist before this object is enabled.
            GlobalEventsBase.Instance.OnLevelGameStarted += new GlobalEventsBase.EventHandler(OnLevelGameStarted);
        }

        void OnDisable()
        {
            GlobalEventsBase.Instance.OnLevelGameStarted -= new GlobalEventsBase.EventHandler(OnLevelGameStarted);
        }

        private void OnLevelGameStarted()
        {
        }
    }
}
