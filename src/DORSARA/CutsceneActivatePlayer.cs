using PixelCrushers.DialogueSystem;
using UnityEngine;

namespace DORSARA
{
    public class CutsceneActivatePlayer : MonoBehaviour
    {

        public PlayerBase _PlayerBase;



        /// <summary>
        /// Runs each time the object is enabled, so enabling it during a cutscene gives control
        /// back to the player, with the game's input maps.
        /// </summary>
        void OnEnable()
        {
            _PlayerBase.PlayerState = PlayerBase.State.Alive;
            GlobalGameStatistics.Instance.SetGameLayout();
        }


    }
}
