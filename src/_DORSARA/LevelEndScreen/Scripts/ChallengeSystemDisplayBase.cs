/*
 * Shows one level challenge (time, no slow-motion, or no missed shots) and decides whether it is
 * met. SetChallengeGoals sets the time limit. CheckIfChallengeAlreadyBeaten reads the saved
 * completion flags and can dim the display. At level end, IsChallengeCompleted compares the
 * current stats against the goal, and ChallengeCompleted marks the display, saves the flag and
 * awards a point. All of these methods share _isAlreadyBeaten, which ResetChallengeDisplay clears.
 */
using System;
using DG.Tweening;
using DORSARA;
using UnityEngine;
using UnityEngine.UI;

namespace _DORSARA.LevelEndScreen.Scripts
{
    public class ChallengeSystemDisplayBase : MonoBehaviour
    {
        private bool _isSlowMo;
        [SerializeField]
        private Image _icon;
        [SerializeField]
        private Text _nameText;
        [SerializeField]
        private Text _descriptionText;
        [SerializeField]
        private Text _pointsText;
        [SerializeField]
        private Image _completeIcon;
        [SerializeField]
        private Image _notCompleteIcon;
        [SerializeField]
        private Image _completeBackground;
        [SerializeField]
        private RectTransform _mainRect;
        [SerializeField]
        private CanvasGroup _canvas;

        public enum ChallengeType
        {
            Time,
            SlowMo,
            OneShot
        }

        /// <summary>
        /// Type selects which stats flag and which test every switch below uses.
        /// </summary>
        public ChallengeType Type;
        /// <summary>
        /// duration, strenght, randomness and vibrato feed the shake tween in ChallengeCompleted.
        /// </summary>
        public float duration;
        public float strenght;
        public float randomness;
        public int vibrato;
        
        /// <summary>
        /// The limit for the time challenge, in seconds. It stays at 10 unless SetChallengeGoals is
        /// called.
        /// </summary>
        private float _time = 10f;
        private int _shoots = 10;
        private bool _isAlreadyBeaten;

        public void SetChallengeGoals(float time)
        {
            _time = time;
            _isSlowMo = false;
            
            if (Type == ChallengeType.Time)
            {
                // The label shows whole minutes and whole seconds. For example, 125 becomes "TIME:
                // 02:05".
                string minutes = Mathf.Floor(time / 60).ToString("00");
                string seconds = Mathf.Floor(time % 60).ToString("00");
                _nameText.text = "TIME: "+minutes+":"+seconds;
            }
        }

        public void CheckIfChallengeAlreadyBeaten()
        {
            if (IsChallengeAlredyBeaten())
            {
                ChallengeAlreadyBeaten();
            }
        }

        private bool IsChallengeAlredyBeaten()
        {
            switch (Type)
            {
                case ChallengeType.Time:
                    return GlobalGameStatistics.Instance.Stats.IsChallengeTimeComplete;
                case ChallengeType.SlowMo:
                    return GlobalGameStatistics.Instance.Stats.IsChallengeSlowMoComplete;
                case ChallengeType.OneShot:
                    return GlobalGameStatistics.Instance.Stats.IsChallengeAimComplete;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        
        public bool IsChallengeCompleted()
        {
            // A challenge that was already beaten counts as completed, whatever the current stats
            // are.
            if (_isAlreadyBeaten)
            {
                return true;
            }
            switch (Type)
            {
                case ChallengeType.Time:
                    return CheckTimeChallgenge();
                case ChallengeType.SlowMo:
                    return CheckSlowMotionChallenge();
                case ChallengeType.OneShot:
                    return CheckShootsChallenge();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private bool CheckTimeChallgenge()
        {
            // The finish time must be strictly below the limit, so finishing exactly on it fails.
            return GlobalGameStatistics.Instance.Stats.TimeComplete < _time;
        }

        private bool CheckSlowMotionChallenge()
        {
            // Any recorded slow-motion time at all, however small, fails this challenge.
            return GlobalGameStatistics.Instance.Stats.TimeSlowmotion == 0;
        }

        private bool CheckShootsChallenge()
        {
            return GlobalGameStatistics.Instance.Stats.BulletsMissed < 1;
        }

        public void FadeIn(float time)
        {
            // SetUpdate(true) makes DOTween run the fade independent of Time.timeScale, so it
            // still plays while the game is paused or slowed.
            _canvas.DOFade(1, time).SetUpdate(true);
        }
        
        public void FadeOut(float time)
        {
            _canvas.DOFade(0, time).SetUpdate(true);
        }

        public void Hide()
        {
            _canvas.alpha = 0;
        }

        /// <summary>
        /// Puts the display back in its not-completed state: the complete icon is hidden, the
        /// not-complete icon is shown, and the canvas is at full alpha.
        /// </summary>
        public void ResetChallengeDisplay()
        {
            _completeIcon.color = new Color(1, 0, 0, 0f);
            _notCompleteIcon.color = new Color(1, 0, 0, 1);
            _isAlreadyBeaten = false;
            _canvas.alpha = 1;
        }

        /// <summary>
        /// Unlike ChallengeCompleted, this has no shake and no point award. It only shows the saved
        /// state and dims the canvas to 0.3.
        /// </summary>
        private void ChallengeAlreadyBeaten()
        {
            _completeIcon.color = new Color(1, 0, 0, 1);
            _notCompleteIcon.color = new Color(0, 0, 0, 0f);
            _isAlreadyBeaten = true;
            _canvas.alpha = 0.3f;
        }

        public void ChallengeCompleted()
        {
            // This guard makes repeated calls award the point and shake only once, until
            // ResetChallengeDisplay clears the flag.
            if (_isAlreadyBeaten)
            {
                return;
            }
            _isAlreadyBeaten = true;
            _completeIcon.color = new Color(1, 0, 0, 1);
            _notCompleteIcon.color = new Color(0, 0, 0, 0f);
            _mainRect.DOShakePosition(duration, strenght, vibrato, randomness, true, true).SetUpdate(true);
            switch (Type)
            {
                case ChallengeType.Time:
                    GlobalGameStatistics.Instance.Stats.IsChallengeTimeComplete = true;
                    break;
                case ChallengeType.SlowMo:
                    GlobalGameStatistics.Instance.Stats.IsChallengeSlowMoComplete = true;
                    break;
                case ChallengeType.OneShot:
                    GlobalGameStatistics.Instance.Stats.IsChallengeAimComplete = true;
                    break;
            }
            
            // The point is awarded before the trophy check, so the check already sees the new
            // total.
            GlobalGameStatistics.Instance.PlayerGamePoints++;
            GlobalGameStatistics.Instance.TrophyCheckAllStars();
        }
    }
}
