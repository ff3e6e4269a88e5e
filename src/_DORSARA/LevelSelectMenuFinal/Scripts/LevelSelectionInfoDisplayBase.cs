/*
 * Shows the details of one selectable level: its names, image, best time and challenge panels.
 * SetInfo fills the name texts and then calls SetChallengeInfo, which makes the level the global
 * current level and reads timing data from GlobalGameStatistics. SetActive fades the canvas group
 * in or out.
 */
using _DORSARA.LevelEndScreen.Scripts;
using DG.Tweening;
using DORSARA;
using UnityEngine;
using UnityEngine.UI;

namespace _DORSARA.LevelSelectMenuFinal.Scripts
{
    public class LevelSelectionInfoDisplayBase : MonoBehaviour
    {
        private LevelItemData _levelItemData;
        public CanvasGroup _CanvasGroup;
        [SerializeField] private Text _levelName;
        [SerializeField] private Text _levelNameLocation;
        [SerializeField] private Text _levelNameLocationChinese;
        [SerializeField] private Text _bestTime;
        [SerializeField] private Image _levelImage;
        [SerializeField] private ChallengeSystemDisplayBase[] _challengeSystemDisplay;
        private bool _setActive;

        public void Show()
        {
        }

        public void Hide()
        {
        }

        public void SetInfo(LevelItemData data)
        {
            _levelName.text = data.LevelName;
            _levelNameLocation.text = data.LevelNameLocation;
            _levelNameLocationChinese.text = data.LevelNameLocationChinesse;
            SetChallengeInfo(data);
        }

        public bool SetActive
        {
            get { return _setActive; }
            set
            {
                _setActive = value;
                // Alpha tweens over 0.25 seconds, but interactable switches at once, so input
                // stops before a fade-out finishes.
                _CanvasGroup.DOFade(value ? 1 : 0, 0.25f);
                _CanvasGroup.interactable = value;
            }
        }


        public void SetChallengeInfo(LevelItemData data)
        {
            _levelItemData = data;
            // This is set before the stats and level time are read below.
            GlobalGameStatistics.Instance.CurrentLevel = _levelItemData.LevelIndex;
            var levelTime = GlobalGameStatistics.Instance.Stats.BestTime;
            var minutes = Mathf.Floor(levelTime / 60f);
            var seconds = levelTime % 60f;
            _levelImage.sprite = data.LevelImageFull;
            // A best time of exactly zero is treated as no recorded run.
            if (levelTime == 0)
            {
                _bestTime.text = "NO RECORD";
            }
            else
            {
                // For example, 125.5 seconds gives minutes 2 and seconds 5.5, shown as 02:05.50.
                _bestTime.text = string.Format("{0:00}:{1:00.00}", minutes, seconds);
            }

            for (int i = 0; i < _challengeSystemDisplay.Length; i++)
            {
                var thisChallenge = _challengeSystemDisplay[i];
                thisChallenge.ResetChallengeDisplay();
                thisChallenge.SetChallengeGoals(GlobalGameStatistics.Instance.GetCurrentLevelTime());
                thisChallenge.CheckIfChallengeAlreadyBeaten();
                // Boss levels still reset and set up each challenge panel, and then hide it.
                if (data.IsBossLevel)
                    thisChallenge.Hide();
            }
        }
    }
}
