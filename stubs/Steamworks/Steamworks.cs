// Stand-in for Facepunch.Steamworks (Steam sign-in, achievements and leaderboards), a service that is not
// rebuilt: a plain stand-in that keeps what is sent to it in memory. No Steam client launched this game,
// so RestartIfNecessary answers true. Fetches complete at once.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facepunch.Steamworks
{
    public static class Config
    {
        public static void ForUnity(string platform) { }
    }

    public class Client : IDisposable
    {
        public enum LeaderboardSortMethod { None, Ascending }
        public enum LeaderboardDisplayType { None, TimeMilliSeconds }

        public static Client Instance { get; private set; }

        // Leaderboards by name, with their entries, kept for the whole run (cleared by Engine.Reset).
        internal static readonly Dictionary<string, Leaderboard.Board> Boards = new Dictionary<string, Leaderboard.Board>();
        internal static readonly Dictionary<string, Achievement> AchievementStore = new Dictionary<string, Achievement>();

        static Client()
        {
            Engine.Resetting += () => { Boards.Clear(); AchievementStore.Clear(); Instance = null; };
        }

        public bool IsValid { get; private set; }
        public string Username { get; } = Environment.UserName;
        /// <summary>
        /// A fixed ID and the OS user name stand in for the signed-in account's values, which the
        /// Facepunch client reads from Steam.
        /// </summary>
        public ulong SteamId { get; } = 76561197960265729UL;
        public Achievements Achievements { get; } = new Achievements();

        /// <summary>
        /// appId is ignored, and the client is always valid and becomes Instance; the Facepunch
        /// client is valid only once Steam has initialized.
        /// </summary>
        public Client(uint appId)
        {
            IsValid = true;
            Instance = this;
        }

        public static bool RestartIfNecessary(uint appid) => true;

        /// <summary>
        /// Does nothing here; the Facepunch client's Update runs pending Steam callbacks.
        /// </summary>
        public void Update() { }

        public void Dispose()
        {
            IsValid = false;
            if (Instance == this) Instance = null;
        }

        public Leaderboard GetLeaderboard(string name, LeaderboardSortMethod onCreateSort = LeaderboardSortMethod.None, LeaderboardDisplayType onCreateType = LeaderboardDisplayType.None)
        {
            if (!Boards.TryGetValue(name, out var board))
                Boards[name] = board = new Leaderboard.Board { Sort = onCreateSort };
            return new Leaderboard(this, board);
        }
    }

    public class Achievement
    {
        public string Id;
        public bool State;
    }

    public class Achievements
    {
        public Achievement[] All => Client.AchievementStore.Values.ToArray();

        /// <summary>
        /// Any identifier is accepted, stored and set, apply is ignored and the call returns true;
        /// Steam rejects IDs the app has not defined.
        /// </summary>
        public bool Trigger(string identifier, bool apply = true)
        {
            if (!Client.AchievementStore.TryGetValue(identifier, out var a))
                Client.AchievementStore[identifier] = a = new Achievement { Id = identifier };
            a.State = true;
            return true;
        }
    }

    public class Leaderboard
    {
        public enum RequestType { Global = 0, GlobalAroundUser = 1, Friends = 2 }

        public delegate void AddScoreCallback(AddScoreResult result);
        public delegate void FailureCallback(int reason);

        public struct AddScoreResult
        {
        }

        public class Entry
        {
            public ulong SteamId;
            public int Score;
            public int GlobalRank;
            public string Name;
        }

        internal class Board
        {
            public Client.LeaderboardSortMethod Sort;
            public readonly List<Entry> Entries = new List<Entry>();

            public bool Better(int a, int b) => Sort == Client.LeaderboardSortMethod.Ascending ? a < b : a > b;

            public void Rank()
            {
                Entries.Sort((x, y) => Sort == Client.LeaderboardSortMethod.Ascending ? x.Score.CompareTo(y.Score) : y.Score.CompareTo(x.Score));
                for (int i = 0; i < Entries.Count; i++) Entries[i].GlobalRank = i + 1;
            }
        }

        private readonly Client client;
        private readonly Board board;

        internal Leaderboard(Client client, Board board)
        {
            this.client = client;
            this.board = board;
        }

        public bool IsQuerying => false;
        public Entry[] Results;

        public bool AddScore(bool onlyIfBeatsOldScore, int score, int[] subscores = null, AddScoreCallback onSuccess = null, FailureCallback onFailure = null)
        {
            var own = board.Entries.FirstOrDefault(e => e.SteamId == client.SteamId);
            bool changed = own == null || !onlyIfBeatsOldScore || board.Better(score, own.Score);
            if (changed)
            {
                if (own == null) board.Entries.Add(own = new Entry { SteamId = client.SteamId, Name = client.Username });
                own.Score = score;
            }
            board.Rank();
            onSuccess?.Invoke(new AddScoreResult());
            return true;
        }

        // Ranks are 1-based and the range inclusive, as in Steam; GlobalAroundUser is relative to the user's rank.
        public bool FetchScores(RequestType RequestType, int start, int end)
        {
            board.Rank();
            IEnumerable<Entry> list = board.Entries;
            if (RequestType == RequestType.Global)
                list = list.Where(e => e.GlobalRank >= start && e.GlobalRank <= end);
            else if (RequestType == RequestType.GlobalAroundUser)
            {
                var own = board.Entries.FirstOrDefault(e => e.SteamId == client.SteamId);
                if (own == null) list = Enumerable.Empty<Entry>();
                else list = list.Where(e => e.GlobalRank >= own.GlobalRank + start && e.GlobalRank <= own.GlobalRank + end);
            }
            else
                list = list.Where(e => e.SteamId == client.SteamId);
            // Results are filled before the call returns and IsQuerying stays false, where the
            // real fetch is asynchronous; a Friends request yields only the user's own entry.
            Results = list.Select(e => new Entry { SteamId = e.SteamId, Score = e.Score, GlobalRank = e.GlobalRank, Name = e.Name }).ToArray();
            return true;
        }
    }
}
