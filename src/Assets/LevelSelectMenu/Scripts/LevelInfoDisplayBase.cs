/*
 * Drives one level entry in the level-select menu. SetMenuHandler must be called before CancelMenu
 * can forward to the handler. SetChallengeInfo stores the level data, writes its index into the
 * shared GlobalGameStatistics, and has each challenge display refresh its goal and its
 * already-beaten state. LoadLevel later reads the stored data to start the scene. The remaining
 * members only change fades, interactivity and grid colours.
 */
using DG.Tweening;
using DORSARA;
using _DORSARA.LevelEndScreen.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.LevelSelectMenu.Scripts
{
    public class LevelInfoDisplayBase : MonoBehaviour
    {
        [SerializeField]
        private Text _levelNameText;

        /// <summary>
        /// Initialized with three slots, but the Inspector can override the length. Nothing in this
        /// class reads these elements.
        /// </summary>
        [SerializeField] 
        private LevelInfoDisplayChallengesBase[] _levelInfoDisplayChallenges = new LevelInfoDisplayChallengesBase[3];
        
        [SerializeField]
        private CanvasGroup _canvasGroup;
        [SerializeField]
        private CanvasGroup _canvasGroupGridView;
        [SerializeField]
        private CanvasGroup _selectionButtonCanvas;
        [SerializeField]
        private Text _levelNumberGridView;
        [SerializeField]
        private Image _levelBackgroundGridView;
        [SerializeField]
        private ChallengeSystemDisplayBase[] _challengeSystemDisplay;

        /// <summary>
        /// Set by SetChallengeInfo and read by LoadLevel, so SetChallengeInfo has to run first.
        /// </summary>
        private LevelItemData _levelItemData;
        private LevelMenuHandlerBase _levelMenuHandlerBase;

        public GameObject StartSelectionBtn;
        private bool _setActive;

        public Text LevelNameText
        {
            get { return _levelNameText; }
            set { _levelNameText = value; }
        }

        public Text LevelNumberGridView
        {
            get { return _levelNumberGridView; }
            set { _levelNumberGridView = value; }
        }

        public void SetMenuHandler(LevelMenuHandlerBase handler)
        {
            _levelMenuHandlerBase = handler;
        }

        public void CancelMenu()
        {
            _levelMenuHandlerBase.ButtonCancel();
            _selectionButtonCanvas.interactable = false;
        }

        public void LoadLevel()
        {
            // CurrentLevel is one shared global that SetChallengeInfo overwrites on every call, so
            // it is set again here from this entry's own data before the scene loads.
            GlobalGameStatistics.Instance.CurrentLevel = _levelItemData.LevelIndex;
            LoadingScreenProBase.LoadScene(_levelItemData.Scene);
        }

        public void SetChallengeInfo(LevelItemData data)
        {
            _levelItemData = data;
            // Runs before the loop, so every GetCurrentLevelTime call below happens after
            // CurrentLevel holds this level's index.
            GlobalGameStatistics.Instance.CurrentLevel = _levelItemData.LevelIndex;

            for (int i = 0; i < _challengeSystemDisplay.Length; i++)
            {
                var challengeSystem = _challengeSystemDisplay[i];
                challengeSystem.SetChallengeGoals(GlobalGameStatistics.Instance.GetCurrentLevelTime());
                challengeSystem.CheckIfChallengeAlreadyBeaten();
            }
        }

        /// <summary>
        /// The getter returns the stored flag at once, even while the alpha is still tweening
        /// between 1 (active) and 0.5 (inactive) over half a second.
        /// </summary>
        public bool SetActive
        {
            set
            {
                _setActive = value;
                _canvasGroup.DOFade(value ? 1 : 0.5f, .5f);
            }
            get
            {
                return _setActive;
            }
        }

        public void SetActiveButton(bool active)
        {
            _selectionButtonCanvas.interactable = active;
        }

        public void SetGridView(bool visible)
        {
            _canvasGroupGridView.DOFade(visible ? 1 : 0f, .5f);
        }

        /// <summary>
        /// Swaps the two colours: an active cell has a red background with black text, and an
        /// inactive cell has a black background with red text.
        /// </summary>
        public void SetActiveGridView(bool active)
        {
            if (active)
            {
                _levelBackgroundGridView.color = Color.red;
                _levelNumberGridView.color = Color.black;
            }
            else
            {
                _levelBackgroundGridView.color = Color.black;
                _levelNumberGridView.color = Color.red;
            }
        }
    }
}
