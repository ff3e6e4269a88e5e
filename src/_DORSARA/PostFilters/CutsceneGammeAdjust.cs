/*
 * Sets a post-processing volume's weight from the saved gamma brightness setting. It reads the
 * setting only in Start, so a later change to it is not applied until the scene starts again.
 */
using DORSARA;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace _DORSARA.PostFilters
{
    public class CutsceneGammeAdjust : MonoBehaviour
    {
        public PostProcessVolume GammaPostProcessVolume;

        private void Start()
        {
            GammaPostProcessVolume.weight = GlobalGameStatistics.Instance._playerData.SETTINGGammaBrightness;
        }
    }
}
