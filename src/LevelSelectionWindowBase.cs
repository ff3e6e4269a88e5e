/*
 * Drives one level tile in the level selection menu. SetLocked switches the button, a lock overlay
 * and the name label together. SetInfo fills the name and preview sprite from a LevelItemData and
 * then runs SetChallengeInfo, which stores the level as current in GlobalGameStatistics before
 * refreshing each challenge display. Pointer hover moves the event system's selection onto the
 * tile only while its button is interactable, and unlock notices are passed to a
 * ShowLevelUnlockBase.
 */
using Rewired;
using UnityEngine.EventSystems;

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DORSARA;
using TMPro;
using _DORSARA.LevelEndScreen.Scripts;
using _DORSARA.LevelSelectMenuFinal.Scripts;

public sealed class LevelSelectionWindowBase : MonoBehaviour {

    public Button _button;
    public CanvasGroup _lockedImage;

    [SerializeField] private ChallengeSystemDisplayBase[] _challengeSystemDisplay;

    public int Index;

    //---------------
    [SerializeField]
    private Text _nameText;
    [SerializeField]
    private Text _challengeText;

    [SerializeField]
    private Image _levelPreview;

    [SerializeField]
    private ShowLevelUnlockBase _unlockConfirm;

    private bool _isLocked;
    private void OnEnable() {
        GlobalEventsBase.Instance.OnControllerInputChanged += ControllerInputChanged;
    }
    private void OnDisable() {
        GlobalEventsBase.Instance.OnControllerInputChanged -= ControllerInputChanged;
    }
    void ControllerInputChanged(Rewired.Controller controller, Rewired.Player player)
    {
    }
    public void OnPointerEnter()
    {
        // A locked or disabled tile is never selected by hover, so focus cannot land on it this
        // way.
        if (!_button.interactable)
            return;
        // Skipped while the event system is already in the middle of a selection change, where
        // Unity refuses a nested SetSelectedGameObject call.
        if (!EventSystem.current.alreadySelecting)
            EventSystem.current.SetSelectedGameObject(this.gameObject);
    }
    public void SetInteractable(bool isInteractive)
    {
        _button.interactable = isInteractive;
    }
    public bool IsLocked()
    {
        return _isLocked;
    }

    public void SetLocked(bool locked)
    {
        if (locked)
        {
            _button.interactable = false;
            _lockedImage.alpha = 1;
            _isLocked = true;
            // Locking blanks the name, but unlocking does not restore it, so SetInfo has to run
            // again after SetLocked(false) to show the name.
            _nameText.text = string.Empty;
        }
        else
        {
            _button.interactable = true;
            _lockedImage.alpha = 0;
            _isLocked = false;
        }
    }
    public void SetInfo(LevelItemData data)
    {
        _nameText.text = data.SimpleName;
        _levelPreview.sprite = data.LevelImage;
        SetChallengeInfo(data);
    }

    public void ShowUnlockNotification()
    {
        _unlockConfirm.ShowUnlock("LEVEL UNLOCKED");
    }
    public void SetChallengeInfo(LevelItemData data)
    {
        // Assigned before the loop, so every GetCurrentLevelTime call below runs after the level
        // index has changed.
        GlobalGameStatistics.Instance.CurrentLevel = data.LevelIndex;
        if (data.IsBossLevel)
        {
            _challengeText.text = string.Empty;
        }
        
        // Each display is reset, given goals and checked, in that order; boss levels still go
        // through all three steps and are hidden only afterwards.
        for (int i = 0; i < _challengeSystemDisplay.Length; i++)
        {
            var displayChallenge = _challengeSystemDisplay[i];

            displayChallenge.ResetChallengeDisplay();
            displayChallenge.SetChallengeGoals(GlobalGameStatistics.Instance.GetCurrentLevelTime());
            displayChallenge.CheckIfChallengeAlreadyBeaten();

            if (data.IsBossLevel)
            {
                displayChallenge.Hide();
            }
        }
    }
}
