/*
 * Forwards trophy unlocks and level leaderboard scores to Steam. UnlockTrophy holds back a few
 * trophy ids unless a set difficulty is active, then hands the id to SteamShitBase.
 * SetHighScorePoint turns a float score into a scaled integer. SetScoreSteam maps the board number
 * to a leaderboard name, fetches that board through Facepunch.Steamworks with ascending sorting
 * and submits the score. GetHighScoreList stores only the board UI, while GetHighScoreListUser
 * stores the UI and the board number.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Rewired;
using DORSARA;

public class TrophyPS4Base : MonoBehaviour
{

    private bool connectionState;

    /// <summary>
    /// Replaced on every GetHighScoreList or GetHighScoreListUser call.
    /// </summary>
    private GlobalLeaderBoardBase _leaderBoard;

    /// <summary>
    /// Written only by GetHighScoreListUser.
    /// </summary>
    private uint userBoard;

    int[] subb = new int[5];

	void Start ()
	{
        
	}
	
	void Update ()
	{
	}

    private void ShowErrorButton(string name, uint errorCode, int userId = 0)
    {
       
    }
    public void RegisterTrophyPack()
    {
     
    }
    /// <summary>
    /// Trophy ids reach SteamShitBase.Instance unchanged. If there is no instance, the call does
    /// nothing.
    /// </summary>
    public void UnlockTrophy(int nextTrophyId) {

        // Ids 14 and 16 to 19 unlock only when GetDiffuculty returns 2; at any other difficulty
        // they are dropped here, not saved for later.
        if (nextTrophyId == 14 || nextTrophyId == 16 || nextTrophyId == 17 || nextTrophyId == 18 || nextTrophyId == 19)
        {
            if (GlobalGameStatistics.Instance.GetDiffuculty() != 2)
            {
                return;

            }
        }
        // Checked after the difficulty gate, so a held-back id returns before the instance is
        // looked at.
        if (SteamShitBase.Instance == null)
            return;
        SteamShitBase.Instance.UnlockByNumbers(nextTrophyId); 
    
    }

    void GetRangeOfRanks(uint board)
    {
    }
    void GetRangeOfRanksForUser(uint board, uint userRank)
    {
    }

    public void GetFriendsRanks(uint board)
    {
       
    }

    public void GetUsersRanks(uint board)
    {
    }

    /// <summary>
    /// Maps boardNumber to a leaderboard name, then submits score to that board. Numbers 0 to 36
    /// name the next level, padded to two digits: 0 gives Level 01, 9 gives Level 10, 36 gives
    /// Level 37. From 38 on, the name uses the number itself, so 40 gives Level 40 and 112 gives
    /// Level 112. Each test is a separate if on a distinct number, so at most one branch sets the
    /// name.
    /// </summary>
    void SetScoreSteam(int boardNumber, int score) 
    {
        string boardName = string.Empty;
        if (boardNumber == 0)
        {
            boardName = "Level 01";
        }
        if (boardNumber == 1)
        {
            boardName = "Level 02";
        }
        if (boardNumber == 2)
        {
            boardName = "Level 03";
        }
        if (boardNumber == 3)
        {
            boardName = "Level 04";
        }
        if (boardNumber == 4)
        {
            boardName = "Level 05";
        }
        if (boardNumber == 5)
        {
            boardName = "Level 06";
        }
        if (boardNumber == 6)
        {
            boardName = "Level 07";
        }
        if (boardNumber == 7)
        {
            boardName = "Level 08";
        }
        if (boardNumber == 8)
        {
            boardName = "Level 09";
        }
        if (boardNumber == 9)
        {
            boardName = "Level 10";
        }
        if (boardNumber == 10)
        {
            boardName = "Level 11";
        }
        if (boardNumber == 11)
        {
            boardName = "Level 12";
        }
        if (boardNumber == 12)
        {
            boardName = "Level 13";
        }
        if (boardNumber == 13)
        {
            boardName = "Level 14";
        }
        if (boardNumber == 14)
        {
            boardName = "Level 15";
        }
        if (boardNumber == 15)
        {
            boardName = "Level 16";
        }
        if (boardNumber == 16)
        {
            boardName = "Level 17";
        }
        if (boardNumber == 17)
        {
            boardName = "Level 18";
        }
        if (boardNumber == 18)
        {
            boardName = "Level 19";
        }
        if (boardNumber == 19)
        {
            boardName = "Level 20";
        }
        if (boardNumber == 20)
        {
            boardName = "Level 21";
        }
        if (boardNumber == 21)
        {
            boardName = "Level 22";
        }
        if (boardNumber == 22)
        {
            boardName = "Level 23";
        }
        if (boardNumber == 23)
        {
            boardName = "Level 24";
        }
        if (boardNumber == 24)
        {
            boardName = "Level 25";
        }
        if (boardNumber == 25)
        {
            boardName = "Level 26";
        }
        if (boardNumber == 26)
        {
            boardName = "Level 27";
        }
        if (boardNumber == 27)
        {
            boardName = "Level 28";
        }
        if (boardNumber == 28)
        {
            boardName = "Level 29";
        }
        if (boardNumber == 29)
        {
            boardName = "Level 30";
        }
        if (boardNumber == 30)
        {
            boardName = "Level 31";
        }
        if (boardNumber == 31)
        {
            boardName = "Level 32";
        }
        if (boardNumber == 32)
        {
            boardName = "Level 33";
        }
        if (boardNumber == 33)
        {
            boardName = "Level 34";
        }
        if (boardNumber == 34)
        {
            boardName = "Level 35";
        }
        if (boardNumber == 35)
        {
            boardName = "Level 36";
        }
        if (boardNumber == 36)
        {
            boardName = "Level 37";
        }
        if (boardNumber == 38)
        {
            boardName = "Level 38";
        }
        if (boardNumber == 39)
        {
            boardName = "Level 39";
        }
        if (boardNumber == 40)
        {
            boardName = "Level 40";
        }
        //till 74
        if (boardNumber == 41)
        {
            boardName = "Level 41";
        }
        if (boardNumber == 42)
        {
            boardName = "Level 42";
        }
        if (boardNumber == 43)
        {
            boardName = "Level 43";
        }
        if (boardNumber == 44)
        {
            boardName = "Level 44";
        }
        if (boardNumber == 45)
        {
            boardName = "Level 45";
        }
        if (boardNumber == 46)
        {
            boardName = "Level 46";
        }
        if (boardNumber == 47)
        {
            boardName = "Level 47";
        }
        if (boardNumber == 48)
        {
            boardName = "Level 48";
        }
        if (boardNumber == 49)
        {
            boardName = "Level 49";
        }
        if (boardNumber == 50)
        {
            boardName = "Level 50";
        }
        if (boardNumber == 51)
        {
            boardName = "Level 51";
        }
        if (boardNumber == 52)
        {
            boardName = "Level 52";
        }
        if (boardNumber == 53)
        {
            boardName = "Level 53";
        }
        if (boardNumber == 54)
        {
            boardName = "Level 54";
        }
        if (boardNumber == 55)
        {
            boardName = "Level 55";
        }
        if (boardNumber == 56)
        {
            boardName = "Level 56";
        }
        if (boardNumber == 57)
        {
            boardName = "Level 57";
        }
        if (boardNumber == 58)
        {
            boardName = "Level 58";
        }
        if (boardNumber == 59)
        {
            boardName = "Level 59";
        }
        if (boardNumber == 60)
        {
            boardName = "Level 60";
        }
        if (boardNumber == 61)
        {
            boardName = "Level 61";
        }
        if (boardNumber == 62)
        {
            boardName = "Level 62";
        }
        if (boardNumber == 63)
        {
            boardName = "Level 63";
        }
        if (boardNumber == 64)
        {
            boardName = "Level 64";
        }
        if (boardNumber == 65)
        {
            boardName = "Level 65";
        }
        if (boardNumber == 66)
        {
            boardName = "Level 66";
        }
        if (boardNumber == 67)
        {
            boardName = "Level 67";
        }
        if (boardNumber == 68)
        {
            boardName = "Level 68";
        }
        if (boardNumber == 69)
        {
            boardName = "Level 69";
        }
        if (boardNumber == 70)
        {
            boardName = "Level 70";
        }
        if (boardNumber == 71)
        {
            boardName = "Level 71";
        }
        if (boardNumber == 72)
        {
            boardName = "Level 72";
        }
        if (boardNumber == 73)
        {
            boardName = "Level 73";
        }
        if (boardNumber == 74)
        {
            boardName = "Level 74";
        }
        //from 76-112
        if (boardNumber == 76)
        {
            boardName = "Level 76";
        }
        if (boardNumber == 77)
        {
            boardName = "Level 77";
        }
        if (boardNumber == 78)
        {
            boardName = "Level 78";
        }
        if (boardNumber == 79)
        {
            boardName = "Level 79";
        }
        if (boardNumber == 80)
        {
            boardName = "Level 80";
        }
        if (boardNumber == 81)
        {
            boardName = "Level 81";
        }
        if (boardNumber == 82)
        {
            boardName = "Level 82";
        }
        if (boardNumber == 83)
        {
            boardName = "Level 83";
        }
        if (boardNumber == 84)
        {
            boardName = "Level 84";
        }
        if (boardNumber == 85)
        {
            boardName = "Level 85";
        }
        if (boardNumber == 86)
        {
            boardName = "Level 86";
        }
        if (boardNumber == 87)
        {
            boardName = "Level 87";
        }
        if (boardNumber == 88)
        {
            boardName = "Level 88";
        }
        if (boardNumber == 89)
        {
            boardName = "Level 89";
        }
        if (boardNumber == 90)
        {
            boardName = "Level 90";
        }
        if (boardNumber == 91)
        {
            boardName = "Level 91";
        }
        if (boardNumber == 92)
        {
            boardName = "Level 92";
        }
        if (boardNumber == 93)
        {
            boardName = "Level 93";
        }
        if (boardNumber == 94)
        {
            boardName = "Level 94";
        }
        if (boardNumber == 95)
        {
            boardName = "Level 95";
        }
        if (boardNumber == 96)
        {
            boardName = "Level 96";
        }
        if (boardNumber == 97)
        {
            boardName = "Level 97";
        }
        if (boardNumber == 98)
        {
            boardName = "Level 98";
        }
        if (boardNumber == 99)
        {
            boardName = "Level 99";
        }
        if (boardNumber == 100)
        {
            boardName = "Level 100";
        }
        if (boardNumber == 101)
        {
            boardName = "Level 101";
        }
        if (boardNumber == 102)
        {
            boardName = "Level 102";
        }
        if (boardNumber == 103)
        {
            boardName = "Level 103";
        }
        if (boardNumber == 104)
        {
            boardName = "Level 104";
        }
        if (boardNumber == 105)
        {
            boardName = "Level 105";
        }
        if (boardNumber == 106)
        {
            boardName = "Level 106";
        }
        if (boardNumber == 107)
        {
            boardName = "Level 107";
        }
        if (boardNumber == 108)
        {
            boardName = "Level 108";
        }
        if (boardNumber == 109)
        {
            boardName = "Level 109";
        }
        if (boardNumber == 110)
        {
            boardName = "Level 110";
        }
        if (boardNumber == 111)
        {
            boardName = "Level 111";
        }
        if (boardNumber == 112)
        {
            boardName = "Level 112";
        }
        // Sorted ascending, so a lower score ranks higher on the board, and the board displays
        // values as milliseconds.
        Facepunch.Steamworks.Leaderboard leaderboard = Facepunch.Steamworks.Client.Instance.GetLeaderboard
             (boardName,
                 Facepunch.Steamworks.Client.LeaderboardSortMethod.Ascending,
                 Facepunch.Steamworks.Client.LeaderboardDisplayType.TimeMilliSeconds);


        // The board is fetched first, but a score of exactly 50000 stops here and is never
        // submitted.
        if (score == 50000)
            return;

        // No callbacks are passed, so this method never learns whether the upload succeeded.
        leaderboard.AddScore(true, score, null, null, null);
    }

    void SetScore(long score, uint board)
    {
    }

    /// <summary>
    /// Keeps only the board UI; the board argument is not stored.
    /// </summary>
    public void GetHighScoreList(GlobalLeaderBoardBase leader, uint board)
    {
        _leaderBoard = leader;
        
    }


    /// <summary>
    /// Stores both the board UI and the board number in fields.
    /// </summary>
    public void GetHighScoreListUser(GlobalLeaderBoardBase leader, uint board)
    {
        _leaderBoard = leader;
        userBoard = board;
    }
    /// <summary>
    /// Converts a float score into the integer that SetScoreSteam submits. Example: 5.5 rounds to
    /// 5.5 and scales to 55000; 1.25 gives 12500.
    /// </summary>
    public void SetHighScorePoint(float score, uint board)
    {
        // The float is widened to double and rounded to four decimals, with exact midpoints going
        // to the even digit by default.
        float scoreRounded = (float)Math.Round(score, 4);
       // Scaling by 10000 turns those four decimals into whole units; the cast truncates any
       // fraction left by float error.
       long scaledScore =  (long)(scoreRounded * 10000);
        // Convert.ToInt32 throws OverflowException when the scaled score or the board is above
        // int.MaxValue, so scores above 214748.3647 cannot be sent.
        SetScoreSteam(Convert.ToInt32(board), Convert.ToInt32(scaledScore));
    }
}
