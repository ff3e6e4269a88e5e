/*
 * Shows online leaderboard entries in a scrolling UI list, either by handing requests to the
 * console trophy component or by querying Steam through Facepunch.Steamworks. For Steam, a level
 * index becomes a board name, GetRangeOfRanksSTEAM opens that board and starts a coroutine that
 * fetches scores after a one-second wait, and Update polls each frame until results arrive, then
 * builds one row per entry and shades alternate rows. _leaderType must be set before the request
 * because the fetch reads it later. ShowList and ShowError are flags raised by calls and consumed
 * in Update, and OnDisable tears the rows down and resets the screen for its next opening.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DORSARA;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Debug = System.Diagnostics.Debug;

namespace DORSARA {
/// <summary>
/// The methods use the public UI references without null checks, so each one has to be assigned in
/// the Unity inspector.
/// </summary>
public class GlobalLeaderBoardBase : MonoBehaviour {
    public Text _textScore;
    public Text _textScore1;
    public Text _textScore2;
    public Canvas _Canvas;
    public GameObject ScrollList;
    public CanvasGroup _LoadingCanvasGroup;
    public CanvasGroup ErrorScreen;
    /// <summary>
    /// Object given UI focus after each console leaderboard request.
    /// </summary>
    public GameObject Selectedscroll;

    /// <summary>
    /// Template cloned once per result row by AddScoreList; it needs a ScoreboardLine component,
    /// because the row is reached through GetComponent.
    /// </summary>
    public GameObject
        _scoreboardLinePrefab;

    /// <summary>
    /// Rows currently on screen, in the order they were added; Update fills them by index,
    /// ColorList shades them by index, and ClearList destroys and empties them.
    /// </summary>
    public List<ScoreboardLine> _scoreboardLines =
        new List<ScoreboardLine>();

    private long newscore;
    private uint newBoard;
    /// <summary>
    /// Set when a Steam request starts; while it is true, Update polls the board each frame, and it
    /// goes false once results are shown.
    /// </summary>
    private bool ShowList;
    /// <summary>
    /// Raised by ShowErrorMessage and consumed by the next Update, which reveals the error screen
    /// once and clears it.
    /// </summary>
    private bool ShowError;
    public Text leaderboardTypeName;
    public Text leaderboardTypeSelect;

    /// <summary>
    /// Scroll view whose vertical position SetPosition adjusts after the around-user query.
    /// </summary>
    [SerializeField] private UnityEngine.UI.ScrollRect scrollRect;
    /// <summary>
    /// Board handle from the latest GetRangeOfRanksSTEAM call; each call replaces it, and Update
    /// polls whichever handle is current.
    /// </summary>
    private Facepunch.Steamworks.Leaderboard leaderBoard;
    /// <summary>
    /// Kind of Steam query. TestGetLeaderboard reads it one second after the request, so its value
    /// at that moment decides what is fetched.
    /// </summary>
    public TypeOfLeaderBoardSteam _leaderType;

    /// <summary>
    /// Console path: passes this component and the board id to the trophy component's
    /// GetHighScoreList, then only resets UI focus.
    /// </summary>
    public void GetHighScore(uint board) {
        GlobalGameStatistics.Instance._TrophyPs4Base.GetHighScoreList(this, board);
        // Clearing the selection first makes the following selection of Selectedscroll take effect
        // even when it is already selected.
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(Selectedscroll);
    }

    /// <summary>
    /// Same as GetHighScore, but calls the trophy component's per-user list request.
    /// </summary>
    public void GetHighScoreUser(uint board) {
        GlobalGameStatistics.Instance._TrophyPs4Base.GetHighScoreListUser(this, board);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(Selectedscroll);
    }

    /// <summary>
    /// Friends variant; unlike the two methods above, it passes only the board id and not this
    /// component.
    /// </summary>
    public void GetHighScoreFriends(uint board) {
       GlobalGameStatistics.Instance._TrophyPs4Base.GetFriendsRanks(board);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(Selectedscroll);
    }

    /// <summary>
    /// Steam query of the entries around the signed-in user on one level's board, followed by a
    /// delayed scroll adjustment.
    /// </summary>
    public void GetHighScoreSteamUser(int boardNumber) {
        // Each matching branch overwrites this name. For indices 0 to 36 the name is the index
        // plus one, padded to two digits, so 0 gives "Level 01" and 9 gives "Level 10". A value
        // that matches no branch leaves the initial value.
        string boardName= string.Empty;
        if (boardNumber == 0) {
            boardName = "Level 01";
        }
        if (boardNumber == 1) {
            boardName = "Level 02";
        }
        if (boardNumber == 2) {
            boardName = "Level 03";
        }
        if (boardNumber == 3) {
            boardName = "Level 04";
        }
        if (boardNumber == 4) {
            boardName = "Level 05";
        }
        if (boardNumber == 5) {
            boardName = "Level 06";
        }
        if (boardNumber == 6) {
            boardName = "Level 07";
        }
        if (boardNumber == 7) {
            boardName = "Level 08";
        }
        if (boardNumber == 8) {
            boardName = "Level 09";
        }
        if (boardNumber == 9) {
            boardName = "Level 10";
        }
        if (boardNumber == 10) {
            boardName = "Level 11";
        }
        if (boardNumber == 11) {
            boardName = "Level 12";
        }
        if (boardNumber == 12) {
            boardName = "Level 13";
        }
        if (boardNumber == 13) {
            boardName = "Level 14";
        }
        if (boardNumber == 14) {
            boardName = "Level 15";
        }
        if (boardNumber == 15) {
            boardName = "Level 16";
        }
        if (boardNumber == 16) {
            boardName = "Level 17";
        }
        if (boardNumber == 17) {
            boardName = "Level 18";
        }
        if (boardNumber == 18) {
            boardName = "Level 19";
        }
        if (boardNumber == 19) {
            boardName = "Level 20";
        }
        if (boardNumber == 20) {
            boardName = "Level 21";
        }
        if (boardNumber == 21) {
            boardName = "Level 22";
        }
        if (boardNumber == 22) {
            boardName = "Level 23";
        }
        if (boardNumber == 23) {
            boardName = "Level 24";
        }
        if (boardNumber == 24) {
            boardName = "Level 25";
        }
        if (boardNumber == 25) {
            boardName = "Level 26";
        }
        if (boardNumber == 26) {
            boardName = "Level 27";
        }
        if (boardNumber == 27) {
            boardName = "Level 28";
        }
        if (boardNumber == 28) {
            boardName = "Level 29";
        }
        if (boardNumber == 29) {
            boardName = "Level 30";
        }
        if (boardNumber == 30) {
            boardName = "Level 31";
        }
        if (boardNumber == 31) {
            boardName = "Level 32";
        }
        if (boardNumber == 32) {
            boardName = "Level 33";
        }
        if (boardNumber == 33) {
            boardName = "Level 34";
        }
        if (boardNumber == 34) {
            boardName = "Level 35";
        }
        if (boardNumber == 35) {
            boardName = "Level 36";
        }
        if (boardNumber == 36) {
            boardName = "Level 37";
        }
        if (boardNumber == 38) {
            boardName = "Level 38";
        }
        if (boardNumber == 39) {
            boardName = "Level 39";
        }
        if (boardNumber == 40) {
            boardName = "Level 40";
        }
        if (boardNumber == 41) {
            boardName = "Level 41";
        }
        if (boardNumber == 42) {
            boardName = "Level 42";
        }
        if (boardNumber == 43) {
            boardName = "Level 43";
        }
        if (boardNumber == 44) {
            boardName = "Level 44";
        }
        if (boardNumber == 45) {
            boardName = "Level 45";
        }
        if (boardNumber == 46) {
            boardName = "Level 46";
        }
        if (boardNumber == 47) {
            boardName = "Level 47";
        }
        if (boardNumber == 48) {
            boardName = "Level 48";
        }
        if (boardNumber == 49) {
            boardName = "Level 49";
        }
        if (boardNumber == 50) {
            boardName = "Level 50";
        }
        if (boardNumber == 51) {
            boardName = "Level 51";
        }
        if (boardNumber == 52) {
            boardName = "Level 52";
        }
        if (boardNumber == 53) {
            boardName = "Level 53";
        }
        if (boardNumber == 54) {
            boardName = "Level 54";
        }
        if (boardNumber == 55) {
            boardName = "Level 55";
        }
        if (boardNumber == 56) {
            boardName = "Level 56";
        }
        if (boardNumber == 57) {
            boardName = "Level 57";
        }
        if (boardNumber == 58) {
            boardName = "Level 58";
        }
        if (boardNumber == 59) {
            boardName = "Level 59";
        }
        if (boardNumber == 60) {
            boardName = "Level 60";
        }
        if (boardNumber == 61) {
            boardName = "Level 61";
        }
        if (boardNumber == 62) {
            boardName = "Level 62";
        }
        if (boardNumber == 63) {
            boardName = "Level 63";
        }
        if (boardNumber == 64) {
            boardName = "Level 64";
        }
        if (boardNumber == 65) {
            boardName = "Level 65";
        }
        if (boardNumber == 66) {
            boardName = "Level 66";
        }
        if (boardNumber == 67) {
            boardName = "Level 67";
        }
        if (boardNumber == 68) {
            boardName = "Level 68";
        }
        if (boardNumber == 69) {
            boardName = "Level 69";
        }
        if (boardNumber == 70) {
            boardName = "Level 70";
        }
        if (boardNumber == 71) {
            boardName = "Level 71";
        }
        if (boardNumber == 72) {
            boardName = "Level 72";
        }
        if (boardNumber == 73) {
            boardName = "Level 73";
        }
        if (boardNumber == 74) {
            boardName = "Level 74";
        }
        if (boardNumber == 76) {
            boardName = "Level 76";
        }
        if (boardNumber == 77) {
            boardName = "Level 77";
        }
        if (boardNumber == 78) {
            boardName = "Level 78";
        }
        if (boardNumber == 79) {
            boardName = "Level 79";
        }
        if (boardNumber == 80) {
            boardName = "Level 80";
        }
        if (boardNumber == 81) {
            boardName = "Level 81";
        }
        if (boardNumber == 82) {
            boardName = "Level 82";
        }
        if (boardNumber == 83) {
            boardName = "Level 83";
        }
        if (boardNumber == 84) {
            boardName = "Level 84";
        }
        if (boardNumber == 85) {
            boardName = "Level 85";
        }
        if (boardNumber == 86) {
            boardName = "Level 86";
        }
        if (boardNumber == 87) {
            boardName = "Level 87";
        }
        if (boardNumber == 88) {
            boardName = "Level 88";
        }
        if (boardNumber == 89) {
            boardName = "Level 89";
        }
        if (boardNumber == 90) {
            boardName = "Level 90";
        }
        if (boardNumber == 91) {
            boardName = "Level 91";
        }
        if (boardNumber == 92) {
            boardName = "Level 92";
        }
        if (boardNumber == 93) {
            boardName = "Level 93";
        }
        if (boardNumber == 94) {
            boardName = "Level 94";
        }
        if (boardNumber == 95) {
            boardName = "Level 95";
        }
        if (boardNumber == 96) {
            boardName = "Level 96";
        }
        if (boardNumber == 97) {
            boardName = "Level 97";
        }
        if (boardNumber == 98) {
            boardName = "Level 98";
        }
        if (boardNumber == 99) {
            boardName = "Level 99";
        }
        if (boardNumber == 100) {
            boardName = "Level 100";
        }
        if (boardNumber == 101) {
            boardName = "Level 101";
        }
        if (boardNumber == 102) {
            boardName = "Level 102";
        }
        if (boardNumber == 103) {
            boardName = "Level 103";
        }
        if (boardNumber == 104) {
            boardName = "Level 104";
        }
        if (boardNumber == 105) {
            boardName = "Level 105";
        }
        if (boardNumber == 106) {
            boardName = "Level 106";
        }
        if (boardNumber == 107) {
            boardName = "Level 107";
        }
        if (boardNumber == 108) {
            boardName = "Level 108";
        }
        if (boardNumber == 109) {
            boardName = "Level 109";
        }
        if (boardNumber == 110) {
            boardName = "Level 110";
        }
        if (boardNumber == 111) {
            boardName = "Level 111";
        }
        if (boardNumber == 112) {
            boardName = "Level 112";
        }

        // Must be set before the request, because the coroutine started inside
        // GetRangeOfRanksSTEAM reads it after its delay.
        _leaderType = TypeOfLeaderBoardSteam.GlobalAmongUser;
        GetRangeOfRanksSTEAM(boardName);
        // Runs alongside the fetch coroutine; see SetPosition for the timing.
        StartCoroutine(SetPosition());
    }

    /// <summary>
    /// Steam query of the top entries for one level. It uses the same index-to-name branches as
    /// GetHighScoreSteamUser but does not move the scroll view.
    /// </summary>
    public void GetHighScoreSteam(int boardNumber) {
        string boardName = string.Empty;
        if (boardNumber == 0) {
            boardName = "Level 01";
        }
        if (boardNumber == 1) {
            boardName = "Level 02";
        }
        if (boardNumber == 2) {
            boardName = "Level 03";
        }
        if (boardNumber == 3) {
            boardName = "Level 04";
        }
        if (boardNumber == 4) {
            boardName = "Level 05";
        }
        if (boardNumber == 5) {
            boardName = "Level 06";
        }
        if (boardNumber == 6) {
            boardName = "Level 07";
        }
        if (boardNumber == 7) {
            boardName = "Level 08";
        }
        if (boardNumber == 8) {
            boardName = "Level 09";
        }
        if (boardNumber == 9) {
            boardName = "Level 10";
        }
        if (boardNumber == 10) {
            boardName = "Level 11";
        }
        if (boardNumber == 11) {
            boardName = "Level 12";
        }
        if (boardNumber == 12) {
            boardName = "Level 13";
        }
        if (boardNumber == 13) {
            boardName = "Level 14";
        }
        if (boardNumber == 14) {
            boardName = "Level 15";
        }
        if (boardNumber == 15) {
            boardName = "Level 16";
        }
        if (boardNumber == 16) {
            boardName = "Level 17";
        }
        if (boardNumber == 17) {
            boardName = "Level 18";
        }
        if (boardNumber == 18) {
            boardName = "Level 19";
        }
        if (boardNumber == 19) {
            boardName = "Level 20";
        }
        if (boardNumber == 20) {
            boardName = "Level 21";
        }
        if (boardNumber == 21) {
            boardName = "Level 22";
        }
        if (boardNumber == 22) {
            boardName = "Level 23";
        }
        if (boardNumber == 23) {
            boardName = "Level 24";
        }
        if (boardNumber == 24) {
            boardName = "Level 25";
        }
        if (boardNumber == 25) {
            boardName = "Level 26";
        }
        if (boardNumber == 26) {
            boardName = "Level 27";
        }
        if (boardNumber == 27) {
            boardName = "Level 28";
        }
        if (boardNumber == 28) {
            boardName = "Level 29";
        }
        if (boardNumber == 29) {
            boardName = "Level 30";
        }
        if (boardNumber == 30) {
            boardName = "Level 31";
        }
        if (boardNumber == 31) {
            boardName = "Level 32";
        }
        if (boardNumber == 32) {
            boardName = "Level 33";
        }
        if (boardNumber == 33) {
            boardName = "Level 34";
        }
        if (boardNumber == 34) {
            boardName = "Level 35";
        }
        if (boardNumber == 35) {
            boardName = "Level 36";
        }
        if (boardNumber == 36) {
            boardName = "Level 37";
        }
        if (boardNumber == 38) {
            boardName = "Level 38";
        }
        if (boardNumber == 39) {
            boardName = "Level 39";
        }
        if (boardNumber == 40) {
            boardName = "Level 40";
        }
        if (boardNumber == 41) {
            boardName = "Level 41";
        }
        if (boardNumber == 42) {
            boardName = "Level 42";
        }
        if (boardNumber == 43) {
            boardName = "Level 43";
        }
        if (boardNumber == 44) {
            boardName = "Level 44";
        }
        if (boardNumber == 45) {
            boardName = "Level 45";
        }
        if (boardNumber == 46) {
            boardName = "Level 46";
        }
        if (boardNumber == 47) {
            boardName = "Level 47";
        }
        if (boardNumber == 48) {
            boardName = "Level 48";
        }
        if (boardNumber == 49) {
            boardName = "Level 49";
        }
        if (boardNumber == 50) {
            boardName = "Level 50";
        }
        if (boardNumber == 51) {
            boardName = "Level 51";
        }
        if (boardNumber == 52) {
            boardName = "Level 52";
        }
        if (boardNumber == 53) {
            boardName = "Level 53";
        }
        if (boardNumber == 54) {
            boardName = "Level 54";
        }
        if (boardNumber == 55) {
            boardName = "Level 55";
        }
        if (boardNumber == 56) {
            boardName = "Level 56";
        }
        if (boardNumber == 57) {
            boardName = "Level 57";
        }
        if (boardNumber == 58) {
            boardName = "Level 58";
        }
        if (boardNumber == 59) {
            boardName = "Level 59";
        }
        if (boardNumber == 60) {
            boardName = "Level 60";
        }
        if (boardNumber == 61) {
            boardName = "Level 61";
        }
        if (boardNumber == 62) {
            boardName = "Level 62";
        }
        if (boardNumber == 63) {
            boardName = "Level 63";
        }
        if (boardNumber == 64) {
            boardName = "Level 64";
        }
        if (boardNumber == 65) {
            boardName = "Level 65";
        }
        if (boardNumber == 66) {
            boardName = "Level 66";
        }
        if (boardNumber == 67) {
            boardName = "Level 67";
        }
        if (boardNumber == 68) {
            boardName = "Level 68";
        }
        if (boardNumber == 69) {
            boardName = "Level 69";
        }
        if (boardNumber == 70) {
            boardName = "Level 70";
        }
        if (boardNumber == 71) {
            boardName = "Level 71";
        }
        if (boardNumber == 72) {
            boardName = "Level 72";
        }
        if (boardNumber == 73) {
            boardName = "Level 73";
        }
        if (boardNumber == 74) {
            boardName = "Level 74";
        }
        if (boardNumber == 76) {
            boardName = "Level 76";
        }
        if (boardNumber == 77) {
            boardName = "Level 77";
        }
        if (boardNumber == 78) {
            boardName = "Level 78";
        }
        if (boardNumber == 79) {
            boardName = "Level 79";
        }
        if (boardNumber == 80) {
            boardName = "Level 80";
        }
        if (boardNumber == 81) {
            boardName = "Level 81";
        }
        if (boardNumber == 82) {
            boardName = "Level 82";
        }
        if (boardNumber == 83) {
            boardName = "Level 83";
        }
        if (boardNumber == 84) {
            boardName = "Level 84";
        }
        if (boardNumber == 85) {
            boardName = "Level 85";
        }
        if (boardNumber == 86) {
            boardName = "Level 86";
        }
        if (boardNumber == 87) {
            boardName = "Level 87";
        }
        if (boardNumber == 88) {
            boardName = "Level 88";
        }
        if (boardNumber == 89) {
            boardName = "Level 89";
        }
        if (boardNumber == 90) {
            boardName = "Level 90";
        }
        if (boardNumber == 91) {
            boardName = "Level 91";
        }
        if (boardNumber == 92) {
            boardName = "Level 92";
        }
        if (boardNumber == 93) {
            boardName = "Level 93";
        }
        if (boardNumber == 94) {
            boardName = "Level 94";
        }
        if (boardNumber == 95) {
            boardName = "Level 95";
        }
        if (boardNumber == 96) {
            boardName = "Level 96";
        }
        if (boardNumber == 97) {
            boardName = "Level 97";
        }
        if (boardNumber == 98) {
            boardName = "Level 98";
        }
        if (boardNumber == 99) {
            boardName = "Level 99";
        }
        if (boardNumber == 100) {
            boardName = "Level 100";
        }
        if (boardNumber == 101) {
            boardName = "Level 101";
        }
        if (boardNumber == 102) {
            boardName = "Level 102";
        }
        if (boardNumber == 103) {
            boardName = "Level 103";
        }
        if (boardNumber == 104) {
            boardName = "Level 104";
        }
        if (boardNumber == 105) {
            boardName = "Level 105";
        }
        if (boardNumber == 106) {
            boardName = "Level 106";
        }
        if (boardNumber == 107) {
            boardName = "Level 107";
        }
        if (boardNumber == 108) {
            boardName = "Level 108";
        }
        if (boardNumber == 109) {
            boardName = "Level 109";
        }
        if (boardNumber == 110) {
            boardName = "Level 110";
        }
        if (boardNumber == 111) {
            boardName = "Level 111";
        }
        if (boardNumber == 112) {
            boardName = "Level 112";
        }
        // Set before the request for the same reason as in GetHighScoreSteamUser.
        _leaderType = TypeOfLeaderBoardSteam.Global;
        GetRangeOfRanksSTEAM(boardName);
    }

    /// <summary>
    /// Chooses the request type and rank window in TestGetLeaderboard.
    /// </summary>
    public enum TypeOfLeaderBoardSteam {
        Global = 0,
        GlobalAmongUser = 1,
        Friends = 2
    }
    /// <summary>
    /// Runs when the panel is disabled. It removes all rows, shows the loading overlay, hides the
    /// error screen and restores the default labels, so the next opening starts from the loading
    /// state.
    /// </summary>
    void OnDisable()
    {
        ClearList();
        _LoadingCanvasGroup.alpha = 1;
        ErrorScreen.alpha = 0;

        leaderboardTypeName.text = "TOP 100";
        leaderboardTypeSelect.text = "SHOW USER RANK";
    }

    /// <summary>
    /// Polls the Steam query each frame because its results arrive asynchronously. The list is
    /// built on the first frame where the board is not querying and has results.
    /// </summary>
    private void Update() {
        if (ShowError) {
            ErrorScreen.alpha = 1;
            ShowError = false;
        }
        // leaderBoard is null before any Steam request, so this check keeps Update idle until one
        // is made.
        if (ShowList && leaderBoard!=null ) {
            // While IsQuerying is true, Results is not read. If Results is still null after the
            // query ends, ShowList stays true and polling continues each frame.
            if (!leaderBoard.IsQuerying) {
                if (leaderBoard.Results != null) {
                    // Rows are filled by index from 0, with one AddScoreList call per result, so
                    // row i holds result i; for example, three results create and fill rows 0, 1
                    // and 2.
                    int position = 0;
                    foreach (var result in leaderBoard.Results) {
                        // The global rank is shown as its plain number, and the score is handed to
                        // the row as an int for ScoreboardLine to display.
                        string rank = result.GlobalRank.ToString();
                        string name = result.Name;
                        int score = result.Score;

                        AddScoreList();
                        _scoreboardLines[position].SetInfo(rank, name, score);
                        position++;
                    }

                    // Shades the rows using the full row count, once all rows have been added.
                    ColorList(_scoreboardLines.Count);
                    // Clearing the flag stops polling, so rows are built only once per request;
                    // hiding the loading overlay then reveals them.
                    ShowList = false;
                    _LoadingCanvasGroup.alpha = 0;
                }
            }
        }
    }

    /// <summary>
    /// Only sets a flag; the error screen appears on the next Update.
    /// </summary>
    public void ShowErrorMessage() {
        ShowError = true;
    }

    /// <summary>
    /// Opens the named board, asking for ascending sort, where lower values rank higher, and for
    /// display as millisecond times.
    /// </summary>
    public void GetRangeOfRanksSTEAM(string name) {
        leaderBoard = Facepunch.Steamworks.Client.Instance.GetLeaderboard(
            name, Facepunch.Steamworks.Client.LeaderboardSortMethod.Ascending,
            Facepunch.Steamworks.Client.LeaderboardDisplayType.TimeMilliSeconds);

        // The score request is issued from a coroutine after a one-second wait, not here.
        StartCoroutine(TestGetLeaderboard());
        
        // Set right away, so Update starts polling and builds rows only once the board reports
        // results and is not querying.
        ShowList = true;
    }
    /// <summary>
    /// Waits three seconds, longer than the one-second fetch delay, then sets the vertical scroll
    /// to a fixed normalized position, on a scale where 0 is the bottom and 1 the top.
    /// </summary>
    IEnumerator SetPosition() {
        yield return new WaitForSeconds(3f);
        scrollRect.verticalNormalizedPosition = 0.44f;
    }
    /// <summary>
    /// Issues the score request one second after the board is opened, choosing the request type and
    /// rank range from _leaderType.
    /// </summary>
    IEnumerator TestGetLeaderboard()
    {
        yield return new WaitForSeconds(1f);

        // If the board handle is null, nothing is fetched, and Update keeps skipping the list.
        if (leaderBoard != null) {
            switch (_leaderType) {
                case TypeOfLeaderBoardSteam.Friends:
                    leaderBoard.FetchScores(Facepunch.Steamworks.Leaderboard.RequestType.Friends, 0, 100);
                    break;
                case TypeOfLeaderBoardSteam.Global:
                    // Ranks 0 through 100 of the whole board.
                    leaderBoard.FetchScores(Facepunch.Steamworks.Leaderboard.RequestType.Global, 0, 100);
                    break;
                case TypeOfLeaderBoardSteam.GlobalAmongUser:
                    // A window running from 50 entries above to 50 entries below the user's own
                    // entry.
                    leaderBoard.FetchScores(Facepunch.Steamworks.Leaderboard.RequestType.GlobalAroundUser, -50, 50);
                    break;
                default:
                    // Reached only for a value outside the enum's three names; the exception ends
                    // this coroutine.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
    /// <summary>
    /// Creates one row from the prefab, registers it in the list and places it inside ScrollList at
    /// a fixed scale and depth.
    /// </summary>
    private void AddScoreList() {
        GameObject row =
            Instantiate(_scoreboardLinePrefab);
        // Added to the list before positioning, so the list grows by one per call and matches the
        // index Update uses next.
        ScoreboardLine line = row.GetComponent<ScoreboardLine>();
        _scoreboardLines.Add(line);
        row.transform.localPosition = new Vector3(
            0f,
            0f,
            -813f
        );
        // With worldPositionStays false, the row keeps its local values relative to ScrollList
        // rather than its world position; scale and position are then set in that local space.
        row.transform.SetParent(ScrollList.transform, false);
        row.transform.localScale = new Vector3(1.29f, 1.29f, 1.29f);
        row.transform.localPosition = new Vector3(
            0f,
            0f,
            -813f
        );
    }

    /// <summary>
    /// Destroys each row's GameObject, then empties the list, so Update's indexing starts from 0
    /// again.
    /// </summary>
    public void ClearList() {
        foreach (ScoreboardLine t in _scoreboardLines) {
            Destroy(t.gameObject);
        }
        _scoreboardLines.Clear();
    }

    /// <summary>
    /// Shades every second row, starting with index 1. For four rows, index 0 sets the flag, index
    /// 1 is shaded, index 2 sets the flag again and index 3 is shaded.
    /// </summary>
    void ColorList(int ammount) {
        bool isShadedRow = false;
        for (int i = 0; i < ammount; i++) {
            if (isShadedRow) {
                _scoreboardLines[i].SetLOwTrans();
                isShadedRow = false;
            } else {
                isShadedRow = true;
            }
        }
    }
}
}
