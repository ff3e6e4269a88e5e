using System.Linq;
using DORSARA;
using Facepunch.Steamworks;
using UnityEngine;

namespace Example
{
    // Steam behind its launch check, for a try: the first scene's SteamManager as the check leaves it when Steam
    // started the game (SteamShitBase.Awake has run and set the instance), kept for the whole run; its Start creates
    // the client. A plain start still stops at the check.
    public static class Steam
    {
        public static void BehindTheCheck()
        {
            var steam = Engine.AddAwoken<SteamShitBase>(B.Go("SteamManager"));
            steam.AppId = 480u;
            SteamShitBase.Instance = steam;
            Object.DontDestroyOnLoad(steam);
        }

        // For `state`: the intro of the first scene (its video, and whether it has handed over to the menu), the
        // achievements Steam has unlocked, and the rows of the leaderboard view when it is open.
        public static string State()
        {
            var s = "";
            var intro = Object.FindObjectOfType<IntroManagerStory>();
            if (intro != null)
                s += ", intro video " + intro.video.clip.name + (intro.video.isPlaying ? " playing " : " stopped ") + Commands.F((float)intro.video.time)
                     + "/" + intro.video.length + "s, menu " + (intro.menuCanvas.enabled ? "shown" : "hidden");
            if (Client.Instance != null)
                s += ", achievements [" + string.Join(" ", Client.Instance.Achievements.All.Where(a => a.State).Select(a => a.Id)) + "]";
            var board = Object.FindObjectOfType<GlobalLeaderBoardBase>();
            if (board != null)
                s += ", leaderboard " + board._leaderType + " [" + string.Join(", ", board._scoreboardLines.Select(l => l._textRank.text + " " + l._textName.text + " " + l._textScore.text)) + "]";
            return s;
        }
    }
}
