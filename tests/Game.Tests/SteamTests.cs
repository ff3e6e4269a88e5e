/*
 * Runs the game against the Steam client from Facepunch.Steamworks and checks what Steam receives.
 * The first scene's intro has to start behind the launch check, a level clear's best time has to
 * show in every leaderboard view, and achievements have to unlock by how the level was cleared.
 * Unlocked re-reads the achievement list on each call and returns the ids whose State is true. The
 * tests chain level helpers (LoadLevel, Pick, ClearLevel) with menu clicks, so a clear's results
 * are read back after it.
 */
using System.Linq;
using DORSARA;
using Example;
using Facepunch.Steamworks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Steam behind the launch check, as a try has it: the level end posts the best time to the level's board,
    // the level select's leaderboard lists it, and the achievement rules unlock Steam achievements.
    public class SteamTests : GameTest
    {
        static string[] Unlocked() => Client.Instance.Achievements.All.Where(a => a.State).Select(a => a.Id).ToArray();

        [Fact]
        public void ATryOfTheFirstSceneRunsBehindTheLaunchCheckAndItsIntroHandsOverToTheMenuOnUse()
        {
            Scenes.RegisterAll();
            Scenes.StartAt(Scenes.First);
            Engine.Run(10);
            var intro = Object.FindObjectOfType<IntroManagerStory>();
            // After 10 frames the intro video plays with the menu canvas off; Use skips the video
            // and enables the menu.
            Assert.True(intro.video.isPlaying);
            Assert.False(intro.menuCanvas.enabled);
            Tap("Use");
            Assert.False(intro.video.isPlaying);
            Assert.True(intro.menuCanvas.enabled);
        }

        [Fact]
        public void TheLevelSelectsLeaderboardListsTheBestTimeThePlayerSetInItsThreeViews()
        {
            LoadLevel();
            Pick("Pistol", 120);
            ClearLevel();
            // Read from the saved data of level index 0, the level just cleared, before the menu
            // displays it.
            float best = Stats._playerData.LevelData[0].BestTime;
            Click("Continue");
            RunUntilScene(Scenes.MainMenu);
            Engine.Run(10);
            Click(GameData.Levels.LevelItemData[0].SimpleName);
            Click("LeaderBoardButton");
            // Rank, Steam user name and time as minutes:seconds with two decimals, so 75.5 seconds
            // shows as "01:15.50".
            var row = new[] { "1 " + SteamShitBase.Instance.client.Username + " " + string.Format("{0:00}:{1:00.00}", Mathf.Floor(best / 60), best % 60) };
            // Global is the opening view with no press; LeftOneTrigger and then Fire02 move to the
            // next views, and each must show this same single row.
            foreach (var (press, view) in new[] { ((string)null, "Global"), ("LeftOneTrigger", "GlobalAmongUser"), ("Fire02", "Friends") })
            {
                if (press != null) Tap(press);
                // Gives the board frames to fetch and fill its lines after switching.
                Engine.Run(90);
                var board = Object.FindObjectOfType<GlobalLeaderBoardBase>();
                Assert.Equal(view, board._leaderType.ToString());
                Assert.Equal(row, board._scoreboardLines.Select(l => l._textRank.text + " " + l._textName.text + " " + l._textScore.text));
            }
        }

        [Fact]
        public void AClearWithoutSlowMotionUnlocksItsAchievementAndAClearWithItDoesNot()
        {
            StartLevel();
            // Slow motion held for 20 frames during this clear, so only the no-death achievement
            // may unlock.
            Input.Press("SlowMotion");
            Engine.Run(20);
            Input.Release("SlowMotion");
            Engine.Run(60);
            ClearLevel();
            Assert.Contains("DORSARA_ACHIEVEMENT_012", Unlocked()); // no death
            Assert.DoesNotContain("DORSARA_ACHIEVEMENT_013", Unlocked()); // slow motion used

            // Restarting and clearing without slow motion then unlocks the one the first clear
            // missed.
            Click("RestartLevel");
            Engine.Run(2);
            Pick("Pistol");
            ClearLevel();
            Assert.Contains("DORSARA_ACHIEVEMENT_013", Unlocked());
        }
    }
}
