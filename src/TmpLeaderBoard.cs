/*
 * Builds a test leaderboard at Start by appending Ammount entries and filling them with random
 * names and scores, then ranks them in ascending score order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class TmpLeaderBoard : MonoBehaviour
{
    public int Ammount;
    public List<ScoreSub> Leaderboard;
    public ScoreSub TempRank;

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < Ammount; i++)
        {
            Leaderboard.Add(new ScoreSub());
        }

        RandomizeScore();
    }

    public void RandomizeScore()
    {
        foreach (var scoreSub in Leaderboard)
        {
            // Random.Range with int arguments excludes the upper bound, so suffixes run 200 to
            // 998.
            scoreSub.OnlineId = "OnlineID_name_" + Random.Range(200, 999);
            scoreSub.Score = Random.Range(300000, 2000000);
            scoreSub.Rank = 0;
        }

        // Ascending order gives rank 1 to the lowest score; equal scores still receive distinct
        // consecutive ranks.
        Leaderboard.Sort((p1, p2) => p1.Score.CompareTo(p2.Score));
        var ranksorted = 0;
        for (int i = 0; i < Leaderboard.Count; i++)
        {
            ranksorted++;
            Leaderboard[i].Rank = ranksorted;

        }



    }

    /// <summary>
    /// Serializable so the entries appear and can be edited in the inspector list.
    /// </summary>
    [System.Serializable]
    public class ScoreSub 
    {
        public string OnlineId;
        public int Rank;
        public int Score;
    }

 
}
