/*
 * Builds and drives a level selection screen whose level windows are grouped seven to a chapter
 * across five chapters, each chapter shown by its own Cinemachine camera and canvas. Start creates
 * one window per entry in the level list, locks those past the player's last unlocked level and
 * limits Rewired input to the Menu map. SetStartSelectedLevel then picks the chapter and the
 * focused window from the last unlocked or last played level. The shared flags index,
 * IsLevelMenuDisplayed, IsLevelInfoDisplayed and isLeaderBoardActive gate chapter moves, the level
 * info panel, the Steam leaderboard toggle and cycling, and the layered cancel. StartLevel loads
 * the chosen level's scene only while its info panel is open and no leaderboard is shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using _DORSARA.HUD;
using _DORSARA.LevelSelectMenuFinal.Scripts;
using _DORSARA.MainMenuFinal.Scripts;
using Assets.LevelSelectMenu.Scripts;
using BitStrap;
using Cinemachine;
using Rewired;
using TMPro;
using DORSARA;
using DORSARA.Data;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Player = Rewired.Player;

/// <summary>
/// Expects the scene to supply at least five cameras and enough level canvases for seven windows
/// each, since several methods index _camera[0] to _camera[4] directly.
/// </summary>
public sealed class LevelSelectionMenuFinalBase : MonoBehaviour
{
    /// <summary>
    /// Source of per-level data; the order of LevelItemData fixes each window's Index and its
    /// position in _selectableWindows.
    /// </summary>
    [SerializeField]
    private LevelPlayerListBase _levelPlayerList;

    /// <summary>
    /// One virtual camera per chapter; the one set to Priority 100 is live, while the others are
    /// set to 0 or 10.
    /// </summary>
    [SerializeField]
    private CinemachineVirtualCamera[] _camera;

    /// <summary>
    /// Prefab instantiated once per level; it must carry LevelSelectionWindowBase, Button,
    /// EventTrigger and RectTransform components, because PopulateCanvasLevelButton fetches all
    /// four.
    /// </summary>
    [SerializeField]
    private GameObject _leveButtons;

    /// <summary>
    /// Parent canvas per chapter; window i is placed on canvas i / 7.
    /// </summary>
    [SerializeField]
    private Canvas[] _levelCanvas;

    [SerializeField]
    private LevelSelectionInfoDisplayBase _displayBase;

    [SerializeField]
    private NavigationButtonInteractBase _navRight;

    [SerializeField]
    private NavigationButtonInteractBase _navLeft;

    [SerializeField]
    private ButtonInteractBase _selectBase;

    [SerializeField]
    private ButtonInteractBase _backBase;

    [SerializeField]
    private ButtonInteractBase _leaderBoardBase;

    [SerializeField]
    private UIFadeObjectBase _pointBase;

    [SerializeField]
    private _DORSARA.HUD.HeadsUpDisplayBase.HUDShowPlayerPoints _hudShowPlayerPoints;

    [SerializeField]
    private Text _levelStartText;

    [SerializeField]
    private GlobalLeaderBoardBase _highScorePs4Base;

    /// <summary>
    /// Filled in Start in level-data order, so a window's list position equals its Index and is the
    /// number compared against LastLevelUnlocked.
    /// </summary>
    private List<LevelSelectionWindowBase> _selectableWindows = new List<LevelSelectionWindowBase>();

    private Player _playerController;
    /// <summary>
    /// True while a level's info panel is open; it blocks chapter moves and enables StartLevel and
    /// the Triangle leaderboard toggle.
    /// </summary>
    private bool IsLevelInfoDisplayed;
    public bool IsTheLevelIndoShowing => IsLevelInfoDisplayed;

    public float MoveLeftX = 0;
    /// <summary>
    /// Current chapter, 0 to 4; it selects the live camera and, through SetButtonsInteractable, the
    /// range 7*index to 7*index+6 of windows that accept input.
    /// </summary>
    public int index = 0;
    /// <summary>
    /// Horizontal spacing between windows within a chapter row.
    /// </summary>
    public float offsetx;
    public float windowGap;

    /// <summary>
    /// Highest chapter the player may move into, set to LastLevelUnlocked / 7 by SetUnlockedLevels.
    /// </summary>
    public int ChapterUnlocks = 0;
    /// <summary>
    /// Position of the highest unlocked level window, capped at 34; windows above it are locked.
    /// </summary>
    public int LastLevelUnlocked = 0;

    private AudioSource _audioSource;
    public AudioClip _audioChapterChange;
    public AudioClip _audioLevelChange;

    private GameObject _lastSelected;
    public LevelInfoDisplayBase _InfoDisplayBase;
    public SelectMainMenuBase MainMenu;
    public CanvasGroup _leaderBoardAlpha;


    [SerializeField]
    private Text _leaderBoardDisplayLeft;

    [SerializeField]
    private Text _leaderBoardDisplayRight;

    [SerializeField]
    private Text _leaderBoardDisplayCurrent;

    private enum LeaderBoarButton
    {
        Left,
        Right
    }

    private enum CurrentlyDisplayedLeaderBoard
    {
        Top100,
        User,
        Friends
    }

    /// <summary>
    /// True from SetStartSelectedLevel until Deactiveate; the chapter navigation buttons are
    /// ignored while it is false.
    /// </summary>
    private bool IsLevelMenuDisplayed;
    public GameObject _leaderBoardObject;
    private bool isLeaderBoardActive;

    /// <summary>
    /// Boards offered by the left and right cycle buttons; pressing a button swaps its board with
    /// the one on screen.
    /// </summary>
    private CurrentlyDisplayedLeaderBoard _leftDisplayedLeaderBoard = CurrentlyDisplayedLeaderBoard.User;
    private CurrentlyDisplayedLeaderBoard _RightDisplayedLeaderBoard = CurrentlyDisplayedLeaderBoard.Friends;
    /// <summary>
    /// Board currently shown; it starts as Top100, the first enum value, and is reset to Top100
    /// whenever the board is closed.
    /// </summary>
    private CurrentlyDisplayedLeaderBoard _currentlyDisplayedLeaderBoard;
    /// <summary>
    /// Set by SetShowMenuWindow; while it is true, cancel runs the first entry of _menuShowEvent
    /// instead of leaving the menu.
    /// </summary>
    private bool IsAnyMenuWindowShow;
    public EventTrigger _menuShowEvent;

    /// <summary>
    /// Maps a level and difficulty to the board number used by the Steam lookups: difficulty 2
    /// keeps the level, 1 adds 38 and 3 adds 76, so level 5 on difficulty 3 reads board 81. Any
    /// other difficulty leaves _levelToLoadHighScore at its previous value.
    /// </summary>
    public void SetHighScoreLeaderBoard(int level, int difficulty)
    {
        if (difficulty == 2)
        {
            _levelToLoadHighScore = level;
        }
        else if (difficulty == 1)
        {
            _levelToLoadHighScore = level +38;
        }
        else if (difficulty == 3)
        {
            _levelToLoadHighScore = level + 76;
        }
    }

    /// <summary>
    /// Assigning the clip and calling Play restarts the single AudioSource, so a chapter or level
    /// sound cuts off any sound still playing.
    /// </summary>
    public void PlaySoundChapterChange()
    {
        _audioSource.clip = _audioChapterChange; 
        _audioSource.Play();
    }

    public void PlaySoundLevelChange()
    {
        _audioSource.clip = _audioLevelChange;
        _audioSource.Play();
    }

    /// <summary>
    /// Reads the saved unlock count, caps it at the last window (34) and sets ChapterUnlocks to its
    /// chapter, LastLevelUnlocked / 7: 16 gives chapter 2 and 34 gives chapter 4. A negative saved
    /// value leaves ChapterUnlocks unchanged.
    /// </summary>
    private void SetUnlockedLevels()
    {
         LastLevelUnlocked = GlobalGameStatistics.Instance._playerData.LevelsUnlocked;
        if (LastLevelUnlocked > 34)
        {
            LastLevelUnlocked = 34;
        }
            
        if (LastLevelUnlocked >= 0 && LastLevelUnlocked < 7)
        {
            ChapterUnlocks = 0;
        }
        else if (LastLevelUnlocked >= 7 && LastLevelUnlocked < 14)
        {
            ChapterUnlocks = 1;
        }
        else if (LastLevelUnlocked >= 14 && LastLevelUnlocked < 21)
        {
            ChapterUnlocks = 2;
        }
        else if (LastLevelUnlocked >= 21 && LastLevelUnlocked < 28)
        {
            ChapterUnlocks = 3;
        }
        else if (LastLevelUnlocked >= 28 && LastLevelUnlocked < 35)
        {
            ChapterUnlocks = 4;
        }
    }

    /// <summary>
    /// Refreshes unlock state and places the view for a continued game. SetUnlockedLevels must run
    /// first, because LockLevels and SetStartSelectedLevel both read LastLevelUnlocked.
    /// </summary>
    public void ContinueGameAndLockLevels()
    {
        SetUnlockedLevels();
        LockLevels();
        SetStartSelectedLevel();
        _hudShowPlayerPoints.UpdateScore();
    }

    private void AddTempHighScore()
    {
    }

    /// <summary>
    /// Order matters here: the windows must exist before LockLevels and the selection code index
    /// them, and the player must be fetched before its maps are switched. All windows start
    /// non-interactable until SetStartSelectedLevel enables the current chapter.
    /// </summary>
    private void Start()
    {
        // WaitForSeconds in Fade runs on scaled time, so it would never finish with a time scale
        // of 0.
        Time.timeScale = 1;
        _leaderBoardBase.FadeOut();
        PopulateCanvasLevelButton();
        _playerController = ReInput.players.GetPlayer(0);
        SetUnlockedLevels();
        LockLevels();
        SetButtonsNonInteractable();
        // Disables every controller map and then re-enables only the Menu category, so only menu
        // actions are read here.
        _playerController.controllers.maps.SetAllMapsEnabled(false);
        _playerController.controllers.maps.SetMapsEnabled(true, "Menu"); // enable my UI map category
        // SetStartSelectedLevel runs while DidWeUnlockALevel is still true, so it focuses the
        // newly unlocked window; the flag is cleared only afterwards.
        if (GlobalGameStatistics.Instance.ReturnToLevelMenu)
        {
            SetStartSelectedLevel();
            if (GlobalGameStatistics.Instance.DidWeUnlockALevel)
            {
             
                GlobalGameStatistics.Instance.DidWeUnlockALevel = false;
                _selectableWindows[LastLevelUnlocked].ShowUnlockNotification();
                // Starts the coroutine by its name string, so renaming Fade also requires changing
                // this string.
                StartCoroutine("Fade");
            }
        }
    }

    /// <summary>
    /// After one second of scaled time, awards one game point for the unlock, refreshes the HUD
    /// score and saves.
    /// </summary>
    private IEnumerator Fade()
    {
        yield return new WaitForSeconds(1);
        GlobalGameStatistics.Instance.PlayerGamePoints++;
        _hudShowPlayerPoints.UpdateScore();
        GlobalGameStatistics.Instance.SaveData();
    }

    /// <summary>
    /// Hands the view back to the main menu: it zeroes all five camera priorities, disables every
    /// window and resets LastLevelPlayed to 0. As a result, the next SetStartSelectedLevel call
    /// without an unlock flag opens chapter 0 with the first window focused.
    /// </summary>
    public void Deactiveate()
    {
        _camera[0].Priority = 0;
        _camera[1].Priority = 0;
        _camera[2].Priority = 0;
        _camera[3].Priority = 0;
        _camera[4].Priority = 0;
        IsLevelMenuDisplayed = false;
        GlobalGameStatistics.Instance.LastLevelPlayed = 0;
        foreach (var item in _selectableWindows)
        {
            item.SetInteractable(false);
        }
    }


    //IF WE REACHED A PASSED A LEVEL SELECTION THROSHOLD AND UNLOCKED THE NEXT ONE SET IT TO THAT LEVEL SELECTION LOADING SCREEN
    public void SetStartSelectedLevel()
    {
        // Shows the navigation, back, select and points widgets and marks the chapter view as
        // displayed. The chapter is then chosen in up to two passes.
        _navLeft.FadeIn();
        _navRight.FadeIn();
        _backBase.FadeIn();
        _selectBase.FadeIn();
        _pointBase.FadeIn();
        IsLevelMenuDisplayed = true;
         
        // First pass: the chapter holding LastLevelUnlocked gets Priority 100 and becomes index.
        // For example, 16 gives camera 2 and index 2, while the other cameras stay at 0.
        _camera[0].Priority =0; 
        _camera[1].Priority =0; 
        _camera[2].Priority =0; 
        _camera[3].Priority =0; 
        _camera[4].Priority = 0;
        if (LastLevelUnlocked >= 0 && LastLevelUnlocked < 7)
        {
            _camera[0].Priority = 100;
            index = 0;
         
        }
        else if (LastLevelUnlocked >= 7 && LastLevelUnlocked < 14)
        {
            _camera[1].Priority = 100;
            index = 1;
        }
        else if (LastLevelUnlocked >= 14 && LastLevelUnlocked < 21)
        {
            _camera[2].Priority = 100;
            index = 2;
        }
        else if (LastLevelUnlocked >= 21 && LastLevelUnlocked < 28)
        {
            _camera[3].Priority = 100;
            index = 3;
        }
        else if (LastLevelUnlocked >= 28 && LastLevelUnlocked < 35)
        {
            _camera[4].Priority = 100;
            index = 4;
        }

        // Enables the chapter's unlocked windows before one is selected; the window at
        // LastLevelUnlocked always lies in the chosen chapter and is unlocked.
        SetButtonsInteractable();
       
         // Clearing the selection first makes EventSystem treat the next call as a change, since
         // it ignores a request to select the object that is already selected.
         EventSystem.current.SetSelectedGameObject(null);
         EventSystem.current.SetSelectedGameObject(_selectableWindows[LastLevelUnlocked].gameObject);
        
        // Second pass, run only when no level was just unlocked: the chapter and the focused
        // window follow LastLevelPlayed instead, so 23 gives camera 3 and window 23. With an
        // unlock pending, the first pass stands and the new level stays focused.
        if (!GlobalGameStatistics.Instance.DidWeUnlockALevel)
        {
            if (DORSARA.GlobalGameStatistics.Instance.LastLevelPlayed >= 0)
            {
         
                _camera[0].Priority = 0; 
                _camera[1].Priority = 0; 
                _camera[2].Priority = 0; 
                _camera[3].Priority = 0; 
                _camera[4].Priority = 0;
                if (GlobalGameStatistics.Instance.LastLevelPlayed >= 0 && GlobalGameStatistics.Instance.LastLevelPlayed < 7)
                {
                    _camera[0].Priority = 100;
                    index = 0;
         
                }
                else if (GlobalGameStatistics.Instance.LastLevelPlayed >= 7 && GlobalGameStatistics.Instance.LastLevelPlayed < 14)
                {
                    _camera[1].Priority = 100;
                    index = 1;
                }
                else if (GlobalGameStatistics.Instance.LastLevelPlayed >= 14 && GlobalGameStatistics.Instance.LastLevelPlayed < 21)
                {
                    _camera[2].Priority = 100;
                    index = 2;
                }
                else if (GlobalGameStatistics.Instance.LastLevelPlayed >= 21 && GlobalGameStatistics.Instance.LastLevelPlayed < 28)
                {
                    _camera[3].Priority = 100;
                    index = 3;
                }
                else if (GlobalGameStatistics.Instance.LastLevelPlayed >= 28 && GlobalGameStatistics.Instance.LastLevelPlayed < 35)
                {
                    _camera[4].Priority = 100;
                    index = 4;
                } 
             
            }

            // Re-enables windows for the chapter chosen from LastLevelPlayed, since index may have
            // changed.
            SetButtonsInteractable();
            if (GlobalGameStatistics.Instance.DidWeUnlockALevel)
            {
                EventSystem.current.SetSelectedGameObject(_selectableWindows[LastLevelUnlocked].gameObject);
            }
            else
            {
                EventSystem.current.SetSelectedGameObject(_selectableWindows[GlobalGameStatistics.Instance.LastLevelPlayed].gameObject);
            }
        }
        else if (GlobalGameStatistics.Instance.DidWeUnlockALevel)
        {
            EventSystem.current.SetSelectedGameObject(_selectableWindows[LastLevelUnlocked].gameObject);
        }
        
    }

    /// <summary>
    /// Locks every window past LastLevelUnlocked and unlocks the rest; with LastLevelUnlocked at 9,
    /// windows 0 to 9 are open and 10 onward are locked.
    /// </summary>
    private void LockLevels()
    {
        for (int i = 0; i < _selectableWindows.Count; i++)
        {
            var item = _selectableWindows[i];
            if (i > LastLevelUnlocked)
            {
                item.SetLocked(true);
            }
            else
            {
                item.SetLocked(false);
            }
        }
    }

    /// <summary>
    /// Toggles the leaderboard panel and does nothing without a valid Steam client. Opening fetches
    /// the board for the level in the info panel at the current difficulty and moves focus to the
    /// panel. Closing returns focus to the info display and resets the shown board to Top100 and
    /// the left button to User.
    /// </summary>
    public void ShowLeaderBoard()
    {
        if (!SteamShitBase.Instance.client.IsValid)
        {
            return;
        }
        if (!isLeaderBoardActive)
        {
            _leaderBoardObject.SetActive(true);
            SetHighScoreLeaderBoard(_levelToLoad, GlobalGameStatistics.Instance.GetDiffuculty());
            _highScorePs4Base.GetHighScoreSteam(_levelToLoadHighScore);
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(_leaderBoardObject.gameObject);
            isLeaderBoardActive = true;

        }
        else
        {
            _leaderBoardObject.SetActive(false);
            isLeaderBoardActive = false;
            EventSystem.current.SetSelectedGameObject(null);
        
            EventSystem.current.SetSelectedGameObject(_displayBase.gameObject);

            _currentlyDisplayedLeaderBoard = CurrentlyDisplayedLeaderBoard.Top100;
            _leftDisplayedLeaderBoard = CurrentlyDisplayedLeaderBoard.User;
        }
    }

    /// <summary>
    /// Opens the panel on the player's own rank for the current level's board; unlike
    /// ShowLeaderBoard, it never toggles the panel closed.
    /// </summary>
    public void ShowLeaderBoardUser()
    {
        if (!SteamShitBase.Instance.client.IsValid)
        {
            return;
        }
        _leaderBoardObject.SetActive(true);
        SetHighScoreLeaderBoard(_levelToLoad, GlobalGameStatistics.Instance.GetDiffuculty());
        _highScorePs4Base.GetHighScoreSteamUser(_levelToLoadHighScore);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(_leaderBoardObject.gameObject);
        isLeaderBoardActive = true;
    }

    /// <summary>
    /// Opens the panel for the friends board: it requests the board and then sets the lookup type
    /// to Friends.
    /// </summary>
    public void ShowLeaderBoardFriends()
    {
        if (!SteamShitBase.Instance.client.IsValid)
        {
            return;
        }
        
        _leaderBoardObject.SetActive(true);
        SetHighScoreLeaderBoard(_levelToLoad, GlobalGameStatistics.Instance.GetDiffuculty());
        _highScorePs4Base.GetHighScoreSteam(_levelToLoadHighScore);
        _highScorePs4Base._leaderType = GlobalLeaderBoardBase.TypeOfLeaderBoardSteam.Friends;
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(_leaderBoardObject.gameObject);
        isLeaderBoardActive = true;
    }

    private void Update()
    {
        ButtonUpdate();
    }

    /// <summary>
    /// Polls player 0's Rewired buttons once per frame from Update.
    /// </summary>
    private void ButtonUpdate()
    {
        // Reload closes an open board with the same resets as the cancel path.
        if (_playerController.GetButtonDown("Reload") && isLeaderBoardActive)
        {
            _leaderBoardObject.SetActive(false);
            isLeaderBoardActive = false;
            EventSystem.current.SetSelectedGameObject(null);
        
            EventSystem.current.SetSelectedGameObject(_displayBase.gameObject);

            _currentlyDisplayedLeaderBoard = CurrentlyDisplayedLeaderBoard.Top100;
            _leftDisplayedLeaderBoard = CurrentlyDisplayedLeaderBoard.User;
        }

        // Triangle toggles the leaderboard only while a level's info panel is open, because the
        // board shown is the one for that level.
        if (_playerController.GetButtonDown("Triangle") && IsLevelInfoDisplayed)
        {
            ShowLeaderBoard();
        }

        // Chapter navigation by button only works while the chapter view is showing and neither
        // the info panel nor the leaderboard is open; on the open board it cycles boards as the left
        // button does.
        if (_playerController.GetButtonDown("Fire02"))
        {
            Debug.Log("RIGHT BUTTON IS TRIGGERED");
            if (!isLeaderBoardActive)
            {
                if (IsLevelInfoDisplayed)
                {
                    return;
                }

                if (!IsLevelMenuDisplayed)
                {
                    return;
                }

                _navRight.Pressed();
            }
            else if (_leaderBoardAlpha.alpha < 1)
            {
                // Deactivating the panel first lets the Show call made during cycling activate it
                // again.
                _leaderBoardObject.SetActive(false);
                CycleLeaderBoardNames(LeaderBoarButton.Right);
            }
        }

        if (_playerController.GetButtonDown("LeftOneTrigger"))
        {
            Debug.Log("LEFT BUTTON IS TRIGGERED");
            Debug.Log(isLeaderBoardActive);
            // While the board is open and its list has loaded, the left button cycles boards and does
            // not change chapter.
            if (isLeaderBoardActive && _leaderBoardAlpha.alpha < 1)
            {
                _leaderBoardObject.SetActive(false);
                CycleLeaderBoardNames(LeaderBoarButton.Left);
                return;
            }

            // Same gating as the right button: the chapter does not change while the info panel is
            // open or the chapter view is hidden.
            if (IsLevelInfoDisplayed)
            {
                return;
            }
            if (!IsLevelMenuDisplayed)
            {
                return;
            }
            _navLeft.Pressed();
        }
    }

    /// <summary>
    /// Runs the left-button cycle when the board is open and its alpha is below 1; otherwise it
    /// does nothing.
    /// </summary>
    public void ToogleLeaderBoard()
    {
        
        if (isLeaderBoardActive && _leaderBoardAlpha.alpha < 1)
        {
            _leaderBoardObject.SetActive(false);
            CycleLeaderBoardNames(LeaderBoarButton.Left);
        }
    }

    /// <summary>
    /// Labels the left button with the board shown now. CycleLeaderBoardNames calls it before
    /// updating _currentlyDisplayedLeaderBoard, so the label names the board being swapped away,
    /// which is the one the button offers next.
    /// </summary>
    private void UpdateLeaderBoardButtonTextLeft()
    {
        switch (_currentlyDisplayedLeaderBoard)
        {
            
            case CurrentlyDisplayedLeaderBoard.Friends:
                _leaderBoardDisplayLeft.text = "SHOW FRIENDS";
                break;
            
            case CurrentlyDisplayedLeaderBoard.Top100:
                _leaderBoardDisplayLeft.text = "SHOW TOP 100";
                break;
            
            case CurrentlyDisplayedLeaderBoard.User:
                _leaderBoardDisplayLeft.text = "SHOW USER RANK";
                break;
            
        }
    }
    
    private void UpdateLeaderBoardButtonTextRight()
    {
       
        switch (_currentlyDisplayedLeaderBoard)
        {
            
            case CurrentlyDisplayedLeaderBoard.Friends:
                _leaderBoardDisplayRight.text = "SHOW FRIENDS";
                break;
            
            case CurrentlyDisplayedLeaderBoard.Top100:
                _leaderBoardDisplayRight.text = "SHOW TOP 100";
                break;
            
            case CurrentlyDisplayedLeaderBoard.User:
                _leaderBoardDisplayRight.text = "SHOW USER RANK";
                break;
            
            
        }
    }
    /// <summary>
    /// Swaps the pressed button's board with the one on screen and shows it. For example, with
    /// Top100 shown and left offering User, pressing left shows USER RANK, the left button then
    /// offers Top100, and the shown board becomes User.
    /// </summary>
    private void CycleLeaderBoardNames(LeaderBoarButton buttonPressed)
    {
        switch (buttonPressed)
        {
            case LeaderBoarButton.Left:
                switch (_leftDisplayedLeaderBoard)
                {
               
                    case CurrentlyDisplayedLeaderBoard.Top100:
                        _leftDisplayedLeaderBoard = _currentlyDisplayedLeaderBoard;
                        _leaderBoardDisplayCurrent.text = "TOP 100";
                        UpdateLeaderBoardButtonTextLeft();
                        isLeaderBoardActive = false;// I know this sucks but this allows the window to fade out and back again
                        // With the flag cleared, ShowLeaderBoard takes its opening branch and
                        // fetches the board instead of closing it.
                        ShowLeaderBoard();
                        _currentlyDisplayedLeaderBoard = CurrentlyDisplayedLeaderBoard.Top100;
                        break;
                    case CurrentlyDisplayedLeaderBoard.Friends:
                        _leftDisplayedLeaderBoard = _currentlyDisplayedLeaderBoard;
                        _leaderBoardDisplayCurrent.text = "FRIENDS";
                        UpdateLeaderBoardButtonTextLeft();
                        ShowLeaderBoardFriends();
                        _currentlyDisplayedLeaderBoard = CurrentlyDisplayedLeaderBoard.Friends;
                        break;
                    case CurrentlyDisplayedLeaderBoard.User:
                        _leftDisplayedLeaderBoard = _currentlyDisplayedLeaderBoard;
                        _leaderBoardDisplayCurrent.text = "USER RANK";
                        UpdateLeaderBoardButtonTextLeft();
                        ShowLeaderBoardUser();
                        _currentlyDisplayedLeaderBoard = CurrentlyDisplayedLeaderBoard.User;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                break;
            case LeaderBoarButton.Right:
                switch (_RightDisplayedLeaderBoard)
                {
               
                    case CurrentlyDisplayedLeaderBoard.Top100:
                        _RightDisplayedLeaderBoard = _currentlyDisplayedLeaderBoard;
                        _leaderBoardDisplayCurrent.text = "TOP 100";
                        UpdateLeaderBoardButtonTextRight();
                        isLeaderBoardActive = false;// I know this sucks but this allows the window to fade out and back again
                        ShowLeaderBoard();
                        _currentlyDisplayedLeaderBoard = CurrentlyDisplayedLeaderBoard.Top100;
                        break;
                    case CurrentlyDisplayedLeaderBoard.Friends:
                        _RightDisplayedLeaderBoard = _currentlyDisplayedLeaderBoard;
                        _leaderBoardDisplayCurrent.text = "FRIENDS";
                        UpdateLeaderBoardButtonTextRight();
                        ShowLeaderBoardFriends();
                        _currentlyDisplayedLeaderBoard = CurrentlyDisplayedLeaderBoard.Friends;
                        break;
                    case CurrentlyDisplayedLeaderBoard.User:
                        _RightDisplayedLeaderBoard = _currentlyDisplayedLeaderBoard;
                        _leaderBoardDisplayCurrent.text = "USER RANK";
                        UpdateLeaderBoardButtonTextRight();
                        ShowLeaderBoardUser();
                        _currentlyDisplayedLeaderBoard = CurrentlyDisplayedLeaderBoard.User;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                break;
        }
    }

    /// <summary>
    /// Creates one window per level entry, seven per canvas. Slot x (0 to 6) sets localPosition.x
    /// to offsetx*(x-3), which centres the row: slot 0 sits at -3*offsetx, slot 3 at 0 and slot 6
    /// at 3*offsetx. Level 9 lands on canvas 1 in slot 2. Entries beyond seven times the number of
    /// canvases would index past _levelCanvas.
    /// </summary>
    private void PopulateCanvasLevelButton()
    {
        int count = 0;
        int x = 0;
        
        for (int i = 0; i < _levelPlayerList.LevelItemData.Length; i++)
        {
            GameObject button = Instantiate(_leveButtons);
            button.transform.parent = _levelCanvas[count].transform;

            LevelSelectionWindowBase buttonWindowBase = button.GetComponent<LevelSelectionWindowBase>();
            buttonWindowBase.Index = i;

            _selectableWindows.Add(buttonWindowBase);
            button.GetComponent<RectTransform>().localPosition = new Vector3(-offsetx * 3 + offsetx * x, 54, 100);
            _selectableWindows[i].SetInfo(_levelPlayerList.LevelItemData[i]);

            Button but = button.GetComponent<Button>();
            // buttonWindowBase is declared inside the loop, so each click lambda captures its own
            // window.
            but.onClick.AddListener(() => OnPointerClick(buttonWindowBase));

            EventTrigger trigger = button.GetComponent<EventTrigger>();

            // A Cancel event on a level window goes straight back to the main menu.
            EventTrigger.Entry onCancel = new EventTrigger.Entry();
            onCancel.eventID = EventTriggerType.Cancel;
            onCancel.callback.AddListener((data => { OnCancelDownDelegate(data); }));

            trigger.triggers.Add(onCancel);
           

            x++;
            if (x == 7)
            {
                x = 0;
                count++;
            }
        }
    }

    /// <summary>
    /// Performs the same exit as the last branch of OnCancelClicked, but without checking for open
    /// panels first.
    /// </summary>
    private void OnCancelDownDelegate(BaseEventData arg0)
    {
        _navLeft.FadeOut();
        _navRight.FadeOut();
        _backBase.FadeOut();
        _pointBase.FadeOut();
        MainMenu.Activate();
        Deactiveate();
    }
    
    /// <summary>
    /// Records the trigger whose first entry OnCancelClicked invokes to close that window, so the
    /// trigger needs at least one entry.
    /// </summary>
    public void SetShowMenuWindow(EventTrigger menuWindowTrigger)
    {
        _menuShowEvent = menuWindowTrigger;
        IsAnyMenuWindowShow = true;
    }

    public void SetShowMenuWindowFalse()
    {
        IsAnyMenuWindowShow = false;
    }

    /// <summary>
    /// Each cancel closes one layer, in order: the leaderboard, then the info panel, then any menu
    /// window, and only after those does it return to the main menu.
    /// </summary>
    public void OnCancelClicked()
    {
        if (isLeaderBoardActive)
        {
            _leaderBoardObject.SetActive(false);
            isLeaderBoardActive = false;
            EventSystem.current.SetSelectedGameObject(null);
        
            EventSystem.current.SetSelectedGameObject(_displayBase.gameObject);

            _currentlyDisplayedLeaderBoard = CurrentlyDisplayedLeaderBoard.Top100;
            _leftDisplayedLeaderBoard = CurrentlyDisplayedLeaderBoard.User;
        }
        else if (IsLevelInfoDisplayed)
        {
            HideLevelDisplayInfoClick();
        }
        else if (IsAnyMenuWindowShow)
        {
            // The entry is invoked with null event data, so its callback must not rely on that
            // data.
            _menuShowEvent.triggers[0].callback.Invoke(null);
        }  
        else
        {
            _navLeft.FadeOut();
            _navRight.FadeOut();
            _backBase.FadeOut();
            _pointBase.FadeOut();
            MainMenu.Activate();
            Deactiveate();
        }
    }

    /// <summary>
    /// Opens the info panel for the given level. It remembers the focused window for restoring
    /// later, disables every window, moves focus to the panel and stores the level for StartLevel
    /// and the leaderboards.
    /// </summary>
    private void ShowLevelDisplayInfo(int index)
    {
        _lastSelected = EventSystem.current.currentSelectedGameObject;
        SetButtonsNonInteractable();
        _displayBase.SetInfo(_levelPlayerList.LevelItemData[index]);
        _displayBase.SetActive = true;
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(_displayBase.gameObject);
        IsLevelInfoDisplayed = true;
        _levelStartText.text = "START LEVEL";
        _levelToLoad = index;
        _pointBase.FadeOutFast();
        _leaderBoardBase.FadeIn();
    }

    /// <summary>
    /// Undoes ShowLevelDisplayInfo by restoring the remembered focus, re-enabling the current
    /// chapter's windows and hiding the panel. HideLevelDisplayInfoClick performs the same steps.
    /// </summary>
    public void HideLevelDisplayInfo()
    {
            EventSystem.current.SetSelectedGameObject(null);
       EventSystem.current.SetSelectedGameObject(_lastSelected);
       
        SetButtonsInteractable();
        _displayBase.SetActive = false;
        IsLevelInfoDisplayed = false;
        _levelStartText.text = "SELECT";
        _pointBase.FadeInFast();
        _leaderBoardBase.FadeOut();
    }

    public void HideLevelDisplayInfoClick()
    {
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(_lastSelected);
       
        SetButtonsInteractable();
        _displayBase.SetActive = false;
        IsLevelInfoDisplayed = false;
        _levelStartText.text = "SELECT";
        _pointBase.FadeInFast();
        _leaderBoardBase.FadeOut();
    }

    private void OnPointerClick(LevelSelectionWindowBase button)
    {
        ShowLevelDisplayInfo(button.Index);
    }

    int _levelToLoad;
    int _levelToLoadHighScore;
    /// <summary>
    /// Loads the level chosen in the info panel and is ignored while a leaderboard is open or no
    /// panel is shown. The death count and total time are cleared before loading.
    /// </summary>
    public void StartLevel()
    {
        if (isLeaderBoardActive)
        {
            return;
        }
        
        if (!IsLevelInfoDisplayed)
        {
            return;
        }

        GlobalGameStatistics.Instance.CurrentLevel = _levelPlayerList.LevelItemData[_levelToLoad].LevelIndex;
        GlobalGameStatistics.Instance.Stats.TimesDied = 0;
        GlobalGameStatistics.Instance.Stats.TotalTime = 0;
        // Either branch stores the level's LevelIndex, since CurrentLevel was set to it just
        // above; SetStartSelectedLevel uses this value to pick the chapter and window on return.
        if (GlobalGameStatistics.Instance.Stats.LevelCompleted)
        {
            GlobalGameStatistics.Instance.LastLevelPlayed = _levelPlayerList.LevelItemData[_levelToLoad].LevelIndex;  
        }
        else
        {
            GlobalGameStatistics.Instance.LastLevelPlayed = GlobalGameStatistics.Instance.CurrentLevel;
        }
            
        // Position 34, the last window, loads the Cutscene08 scene instead of its own scene while
        // Stats.LevelCompleted is false.
        if (_levelToLoad == 34)
        {
            if (!GlobalGameStatistics.Instance.Stats.LevelCompleted)
            {
                LoadingScreenProBase.LoadScene("Cutscene08");
            }
            else
            {
                LoadingScreenProBase.LoadScene(_levelPlayerList.LevelItemData[_levelToLoad].Scene);
            }
        }
        else
        {
            LoadingScreenProBase.LoadScene(_levelPlayerList.LevelItemData[_levelToLoad].Scene);
        }
        
    }

   

    private void SetButtonsNonInteractable()
    {
        
        for (int i = 0; i < _selectableWindows.Count; i++)
        {
           var item = _selectableWindows[i];
           item.SetInteractable(false);
           
        }
    }

    /// <summary>
    /// Disables all windows and then enables only the unlocked ones in the current chapter; with
    /// index 2, that is windows 14 to 20.
    /// </summary>
    private void SetButtonsInteractable()
    {
       
        for (int i = 0; i < _selectableWindows.Count; i++)
        {
            var item = _selectableWindows[i];
            item.SetInteractable(false);
            if (i >= 7 * index && i < (7 * index) + 7)
            {
                item.SetInteractable(!item.IsLocked());
            }
        }
    }

    /// <summary>
    /// Moves one chapter right unless a panel is open, the view is already on the last camera or
    /// the next chapter is not unlocked; from index 1, the move needs ChapterUnlocks of at least 2.
    /// Focus goes to the chapter's first window, which is unlocked whenever the chapter is, because
    /// ChapterUnlocks &gt;= index implies LastLevelUnlocked &gt;= 7*index.
    /// </summary>
    [Button]
    public void MoveScreenRight()
    {
        
        if (IsLevelInfoDisplayed)
        {
            return;
        }

        if (isLeaderBoardActive)
        {
            return;
        }
        
        if (index == _camera.Length - 1)
            return;

        if(ChapterUnlocks < index + 1)
            return;

        // Keeps the outgoing camera enabled, then gives the new camera Priority 100 and all others
        // 10, so Cinemachine makes the new camera live.
        _camera[index].enabled = true;
        index++;
        for (int i = 0; i < _camera.Length; i++)
        {
            var item = _camera[i];
            if (i == index)
            {
                item.Priority = 100;
            }
            else
            {
                item.Priority = 10;
            }
        }

        SetButtonsInteractable();
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(_selectableWindows[7 * index].gameObject);

    }

    /// <summary>
    /// Mirror of MoveScreenRight; it needs no unlock check, because earlier chapters are always
    /// unlocked.
    /// </summary>
    [Button]
    public void MoveScreenLeft()
    {
        
        if (IsLevelInfoDisplayed)
        {
            return;
        }
        if (isLeaderBoardActive)
        {
            return;
        }
        
        if (index == 0)
            return;

        _camera[index].enabled = true;
        index--;
        for (int i = 0; i < _camera.Length; i++)
        {
            var item = _camera[i];
            if (i == index)
            {
                item.Priority = 100;
            }
            else
            {
                item.Priority = 10;
            }
        }
        
        SetButtonsInteractable();
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(_selectableWindows[7 * index].gameObject);
    }



    /// <summary>
    /// Passes straight through to the info display's own Show; HideLevelInfo does the same for
    /// Hide.
    /// </summary>
    public void ShowLevelInfo()
    {
        _displayBase.Show();
    }

    public void HideLevelInfo()
    {
        _displayBase.Hide();
    }
}
