/*
 * At start, fills the intro and date texts from the IntroText entries whose Index equals the
 * current level. If several match, the last one wins; if none match, the texts stay as they were.
 */
using PixelCrushers.DialogueSystem;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DORSARA
{
    public class CutsceneTextIntroBase : MonoBehaviour
    {
        public Text _text;

        public Text _Datetext;

        public IntroText[] _IntroTexts;

        [Serializable]
        public class IntroText
        {
            public string Text;

            public string DateText;

            public int Index;
        }

        void Start()
        {
            foreach (var item in _IntroTexts)
            {
                if (item.Index != GlobalGameStatistics.Instance.CurrentLevel)
                    continue;

                _text.text = item.Text;
                _Datetext.text = item.DateText;

            }
            
        }


    }
    
}
