/*
 * Runs the cutscene conversation for the current level. On enable it picks the first setting whose
 * LevelUnlockedActivate equals the current level, activates its directors, shows its date text
 * and, when firtsCamera is set, swaps to that setting's camera. When the conversation ends, a
 * setting marked IsPart fades into its PartTwo object, which then becomes the current setting.
 * Otherwise the fadeout director plays and the setting's LevelLoad scene loads after two seconds.
 * Both delays use real time, so they still elapse at timeScale 0.
 */
using PixelCrushers.DialogueSystem;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

namespace DORSARA
{
    public class CutsceneConversationBase : MonoBehaviour
    {

        public GameObject[] _playableDirectors;

        public Text _dateTimeText;

        public string[] _timeDate;

        public string[] _levelload;

        public PlayableDirector _fadeout;

        public bool IsPoliceRoom;

        public int index;

        public ConversationSettingBase[] _ConversationsSetting;

        public Camera CameraOne;

        public Camera CameraTwo;

        private ConversationSettingBase _currentConversationSettingBase;

        public Button _conButton;


        
        void OnEnable()
        {
            CheckIndeEnable();
            _conButton.interactable = true;
        }

        void CheckIndeEnable()
        {
            // The loop stops at the first match. If nothing matches,
            // _currentConversationSettingBase keeps its previous value, which is null on the first
            // enable.
            foreach (ConversationSettingBase setting in _ConversationsSetting)
            {
                if (setting.LevelUnlockedActivate == GlobalGameStatistics.Instance.CurrentLevel)
                {
                    setting.PlayableDirectors.SetActive(true);
                    _dateTimeText.text = setting.TimeDate;

                    _currentConversationSettingBase = setting;

                    if (setting.firtsCamera)
                    {
                        CameraOne.gameObject.SetActive(false);
                        _currentConversationSettingBase.PartTwoCamera.SetActive(true);
                    }


                    return;
                }

            }
        }

        /// <summary>
        /// Maps levels 1, 6, 13 and 27 to index 0 to 3; any other level leaves index unchanged.
        /// </summary>
        void CheckLeveIndexPolice()
        {
            if (GlobalGameStatistics.Instance.CurrentLevel == 1)
            {
                index = 0;
            }
            else if (GlobalGameStatistics.Instance.CurrentLevel == 6)
            {
                index = 1;
            }
            else if (GlobalGameStatistics.Instance.CurrentLevel == 13)
            {
                index = 2;
            }
            else if (GlobalGameStatistics.Instance.CurrentLevel == 27)
            {
                index = 3;
            }
        }

        public void ConverstationEnded()
        {
            if (_currentConversationSettingBase.IsPart)
            {
                // The coroutine is started by its name, so it must keep the name PartTwoDelayed.
                StartCoroutine("PartTwoDelayed");


            }
            else
            {
                _fadeout.Play();

                StartCoroutine("LoadLevelDelayed");
            }

        }

        IEnumerator PartTwoDelayed()
        {

            _currentConversationSettingBase.StartFade();
            // The two-second wait matches the length of StartFade's fade-in, so at normal time
            // scale the old setting is hidden just as the canvas becomes fully opaque.
            yield return new WaitForSecondsRealtime(2);
            _currentConversationSettingBase.gameObject.SetActive(false);
            CameraOne.gameObject.SetActive(false);

            _currentConversationSettingBase.PartTwo.SetActive(true);
        
            // From here on the PartTwo setting is current, so a later ConverstationEnded reads its
            // IsPart and LevelLoad.
            _currentConversationSettingBase = _currentConversationSettingBase.PartTwo.GetComponent<ConversationSettingBase>();
            _currentConversationSettingBase.PartTwoCamera.SetActive(true);

        }



        IEnumerator LoadLevelDelayed()
        {
            yield return new WaitForSecondsRealtime(2);

            GlobalGameStatistics.Instance.ReturnToLevelMenu = true;

            LoadingScreenProBase.LoadScene(_currentConversationSettingBase.LevelLoad);

        }


     

        /// <summary>
        /// Maps levels 4, 12 and 16 to index 1 to 3, and every other level to 0.
        /// </summary>
        void CheckLevelIndex() {

            if (GlobalGameStatistics.Instance.CurrentLevel == 4)
            {
                index = 1;
            } else if (GlobalGameStatistics.Instance.CurrentLevel == 12)
            {
                index = 2;
            } else if (GlobalGameStatistics.Instance.CurrentLevel == 16)
            {
                index = 3;
            } else
            {
                index = 0;
            }
        }
    }
}
