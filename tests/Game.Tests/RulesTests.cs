/*
 * Tests of the game's rules, each building its situation from the helpers and then reading
 * GlobalGameStatistics. Saves are written per difficulty with SaveOn and read back after
 * FreshProcess, so only data on disk survives. The challenge tests clear the first level, replay
 * it through the end screen's RestartLevel, and compare the points and the challenge flags of the
 * shared LevelStats object after each run. The last tests check HardBoiledChallengeBase on its
 * own, and a replay on Hard through the Steam leaderboard client and the scenes that load after
 * Continue.
 */
using System.Collections.Generic;
using DORSARA;
using Example;
using Facepunch.Steamworks;
using _DORSARA.LevelEndScreen.Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    // The rules the jobs rest on: a save per difficulty, the new-game overwrite, the end screen's
    // challenges and their points, and what a replay of a cleared level unlocks and posts.
    public class RulesTests : GameTest
    {
        // Saves on a difficulty as the level select does; the levels unlocked tell the saves apart.
        static void SaveOn(int difficulty, int levels)
        {
            // Difficulty 1 is Easy, 2 Normal and 3 Hard, matching the Continue buttons used below.
            Stats.SetDiffuculty(difficulty);
            Stats._playerData.LevelsUnlocked = levels;
            Stats.SaveData();
        }

        /// <summary>
        /// The tuple's order is time, slow motion, aim, as the assertions below expect it.
        /// </summary>
        static (bool, bool, bool) Challenges(GlobalGameStatistics.LevelStats s) =>
            (s.IsChallengeTimeComplete, s.IsChallengeSlowMoComplete, s.IsChallengeAimComplete);

        [Fact]
        public void ContinueOffersOnlyTheDifficultiesWithASaveAndLoadsThatDifficultysOwn()
        {
            FreshProcess(Scenes.MainMenu);
            // Saves are written on Hard with seven levels and on Easy with four; Normal gets none.
            SaveOn(3, 7);
            SaveOn(1, 4);
            // A fresh process makes the menu learn from disk which difficulties have a save.
            FreshProcess(Scenes.MainMenu);
            Click("BackButton");
            Click("ContinueButton");
            Engine.Run(2);
            // Commands.Click returns false because the Normal button is not offered; Click would
            // instead fail the test.
            Assert.False(Commands.Click("ContinueNormalButton"));
            Click("ContinueHardButton");
            Assert.Equal(3, Stats.GetDiffuculty());
            Assert.Equal(7, Stats._playerData.LevelsUnlocked);
            Assert.True(Stats.HasLoadedSavedData());
        }

        [Fact]
        public void NewGameOnADifficultyWithASaveAsksFirstAndYesStartsOverKeepingTheSettings()
        {
            FreshProcess(Scenes.MainMenu);
            // The data is changed through its reference, so SaveOn writes these values together
            // with the five levels on Normal.
            var saved = Stats._playerData;
            saved.PlayerGamePoints = 300;
            saved.WeaponObjectIsLocked[1] = false;
            saved.SETTINGMusicVolume = -3f;
            SaveOn(2, 5);
            FreshProcess(Scenes.MainMenu);
            Click("BackButton");
            Click("NewGameButton");
            Click("NewNormalButton");
            // The scene is still the main menu because Normal has a save, so the overwrite dialog
            // is asked first.
            Assert.Equal(Scenes.MainMenu, Scene);
            Click("OverwriteYesButton");
            Assert.Equal("Intro_Busted_01", Scene);
            var data = Stats._playerData;
            Assert.Equal((0, 0), (data.LevelsUnlocked, data.PlayerGamePoints));
            // Starting over unlocks weapon 0 only, locks weapon 1 again and keeps the music volume
            // setting.
            Assert.False(data.WeaponObjectIsLocked[0]);
            Assert.True(data.WeaponObjectIsLocked[1]);
            Assert.Equal(-3f, data.SETTINGMusicVolume);
        }

        // Restarts the level from its end screen and plays it for the given frames with the pistol.
        static void Replay(int frames)
        {
            // Pick already runs 90 frames, so a replay lasts 90 frames plus the given count before
            // the level is cleared.
            Click("RestartLevel");
            Engine.Run(2);
            Pick("Pistol");
            Engine.Run(frames);
        }

        [Fact]
        public void EachChallengeGivesItsPointWhenItsRuleIsMetAndOnlyOnce()
        {
            var level = GameData.Levels.LevelItemData[0];
            // A one-second limit is surely beaten by the first run, which spends 80 frames in slow
            // motion alone.
            level.LevelTime = 1f;
            StartLevel();
            Input.Press("SlowMotion");
            Engine.Run(20);
            Input.Release("SlowMotion");
            Engine.Run(60);
            FireAt(Player.transform.position + new Vector3(10, 0, 0));
            ClearLevel();
            // over the level's time, slow motion used, a shot into the wall: none met
            var stats = Stats.Stats;
            Assert.True(stats.TimeComplete > level.LevelTime);
            Assert.Equal(1, stats.BulletsMissed);
            Assert.Equal((false, false, false), Challenges(stats));
            // With no challenge met, the first clear gives no points.
            Assert.Equal(0, Stats.PlayerGamePoints);
            float first = stats.BestTime;

            // in time, no slow motion, no shot missed: a point for each, and a better best time
            level.LevelTime = 120f;
            Replay(60);
            ClearLevel();
            Assert.Equal((true, true, true), Challenges(stats));
            // One point for each of the three challenges met.
            Assert.Equal(3, Stats.PlayerGamePoints);
            float best = stats.BestTime;
            Assert.True(best < first);

            // met again, and slower: no point, the best time stays
            Replay(120);
            ClearLevel();
            Assert.Equal(3, Stats.PlayerGamePoints);
            Assert.True(stats.TimeComplete > best);
            Assert.Equal(best, stats.BestTime);
        }

        [Fact]
        public void AnEndScreenWithTwoBackgroundsShowsTheChallengesOnceAndARowCompletedAgainGivesNoPoint()
        {
            StartLevel();
            GlobalEnemyManager.Instance.KillAllEnemies();
            // Only the wait for the end screen is run, so its arrays can be swapped before its 200
            // frames of animation.
            for (int i = 0; i < 900 && Object.FindObjectOfType<LevelDataBaseUI>() == null; i++) Engine.Step();
            var ui = Object.FindObjectOfType<LevelDataBaseUI>();
            var backgrounds = (CanvasGroup[])B.Get(ui, "_canvasGroupsBackground");
            // The original first background is kept and a second CanvasGroup is added on a new
            // child of the screen.
            B.Set(ui, "_canvasGroupsBackground", new[] { backgrounds[0], B.Add<CanvasGroup>(B.Ui("Background2", ui.transform)) });
            var rows = (ChallengeSystemDisplayBase[])B.Get(ui, "_challengeSystemDisplay");
            var alphas = new List<float>();
            for (int i = 0; i < 200; i++)
            {
                Engine.Step();
                // Each row's alpha is recorded on every frame, so a dimmed 0.3 would be caught
                // even if it showed for a single frame.
                foreach (var row in rows) alphas.Add(((CanvasGroup)B.Get(row, "_canvas")).alpha);
            }
            // met in this run, not shown dimmed as beaten in an earlier one; a point each
            Assert.Equal((true, true, true), Challenges(Stats.Stats));
            Assert.DoesNotContain(0.3f, alphas);
            Assert.Equal(3, Stats.PlayerGamePoints);

            // Completing the first row a second time leaves the points at three.
            rows[0].ChallengeCompleted();
            Assert.Equal(3, Stats.PlayerGamePoints);
        }

        [Fact]
        public void ASaveDuringALevelAndTheNextLoadAddTheRoundToTheTotalsOnce()
        {
            StartLevel();
            GlobalEnemyManager.Instance.KillAllEnemies();
            // The kills are read from this round's stats before the save; at least one is
            // required, so the check below cannot pass trivially with zero.
            int kills = Stats.Stats.EnemiesKilled;
            Assert.True(kills > 0);
            Stats.SaveData();
            SceneManager.LoadScene(Scene);
            // Reloading the scene must leave the global total at this round's kills, not twice
            // that number.
            Assert.Equal(kills, Stats._playerData.GlobalEnemiesKilled);
        }

        [Fact]
        public void TheNoDeathChapterRulesNeedEveryLevelOfTheChapterCleared()
        {
            // The rule component is added to a bare GameObject; no scene is loaded.
            var rule = new GameObject("HardBoiled").AddComponent<HardBoiledChallengeBase>();
            rule.AddLevelCleared(6);
            rule.AddLevelCleared(12);
            // Levels 6 and 12 alone satisfy neither chapter rule.
            Assert.False(rule.CheckForAchievmentFirst());
            Assert.False(rule.CheckForAchievmentSecond());
            // Once levels 0 to 11 are also added, both rules are met.
            for (int level = 0; level < 12; level++) rule.AddLevelCleared(level);
            Assert.True(rule.CheckForAchievmentFirst());
            Assert.True(rule.CheckForAchievmentSecond());
        }

        [Fact]
        public void AReplayedLevelUnlocksNothingReturnsStraightToTheLevelSelectAndPostsToItsDifficultysBoard()
        {
            LoadLevel();
            // Hard is set and level 0 is marked completed, with two levels unlocked, before the
            // weapon is picked, so the clear counts as a replay.
            Stats.SetDiffuculty(3);
            var data = Stats._playerData;
            data.LevelsUnlocked = 2;
            data.LevelData[0].LevelCompleted = true;
            Pick("Pistol");
            Engine.Run(30);
            ClearLevel();
            Assert.Equal(2, data.LevelsUnlocked);
            Assert.False(Stats.DidWeUnlockALevel);
            // hard's boards start at 76; the normal board of the level stays empty
            var hard = Client.Instance.GetLeaderboard("Level 76");
            hard.FetchScores(Leaderboard.RequestType.Global, 1, 10);
            // The board stores the best time multiplied by 10000 as an integer; a range of plus or
            // minus one absorbs float rounding.
            int best = (int)(data.LevelData[0].BestTime * 10000);
            Assert.InRange(hard.Results[0].Score, best - 1, best + 1);
            var normal = Client.Instance.GetLeaderboard("Level 01");
            normal.FetchScores(Leaderboard.RequestType.Global, 1, 10);
            Assert.Empty(normal.Results);

            int points = Stats.PlayerGamePoints;
            var loaded = new List<string>();
            // The handler records every scene loaded from here on, so any cutscene before the
            // level select would show up in the list.
            SceneManager.sceneLoaded += (s, m) => loaded.Add(s.name);
            Click("Continue");
            Engine.Run(200);
            Assert.Equal(new[] { Scenes.MainMenu }, loaded);
            // Continue from a replay gives no extra point, and only the main menu is loaded.
            Assert.Equal(points, Stats.PlayerGamePoints);
        }
    }
}
