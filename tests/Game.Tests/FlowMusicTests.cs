using DORSARA;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The flow around the levels: the music each scene plays, the buy prompts of the first level and the level select's unlock point given once.
    public class FlowMusicTests : GameTest
    {
        // From the level select: the first level with the pistol, cleared, its end screen up.
        static void PlayAndClearFirstLevel()
        {
            Click(GameData.Levels.LevelItemData[0].SimpleName);
            Click("StartLevelButton");
            Engine.Run(2);
            Pick("Pistol");
            ClearLevel();
        }

        [Fact]
        public void AReplayAfterAFirstClearLeftForTheMenuDoesNotGiveTheUnlockPointAgain()
        {
            Scenes.RegisterAll();
            Scenes.StartAt(Scenes.MainMenu);
            Engine.Run(10);
            PlayAndClearFirstLevel();
            int points = Stats.PlayerGamePoints;      // the challenges' points
            Click("RestartLevel");
            Engine.Run(2);
            Pick("Pistol");
            Tap("Options");
            Click("ExitToMenu");
            RunUntilScene(Scenes.MainMenu);
            Engine.Run(120);
            Assert.Equal(points + 1, Stats.PlayerGamePoints); // the level select's point for the unlocked level

            PlayAndClearFirstLevel();                 // the challenges are met already: no point
            Click("Continue");
            RunUntilScene(Scenes.MainMenu);           // the first clear's cutscene, then the level select
            Engine.Run(120);
            Assert.Equal(points + 1, Stats.PlayerGamePoints);
            Assert.Equal(1, Stats._playerData.LevelsUnlocked);
        }

        [Fact]
        public void TheLevelPlaysItsTrackThroughTheMusicMixerTheClearFadesItAndTheCutsceneAndMenuEndIt()
        {
            Scenes.RegisterAll();
            Scenes.StartAt(Scenes.MainMenu);
            Engine.Run(10);
            Assert.DoesNotContain("music", MusicPrompts.State());
            Click(GameData.Levels.LevelItemData[0].SimpleName);
            Click("StartLevelButton");
            Engine.Run(2);
            Pick("Pistol");
            Stats.GAMESETTINGMUSIC = -20f;           // the options' music slider
            Assert.Contains("music Warehouse volume 1 mixer MusicVolume -20", MusicPrompts.State());
            var music = Object.FindObjectOfType<LevelMusic>();

            GlobalEnemyManager.Instance.KillAllEnemies();
            Engine.Run(120);                          // the clear fades the track out in a second
            Assert.False(music._audioSource.isPlaying);
            Assert.Equal(1f, music._audioSource.volume);
            ClearLevel();
            Click("Continue");
            Engine.Run(2);
            Assert.Equal("Cutscene02", Scene);
            Assert.True(music == null);               // the cutscene's LevelMusicStop ended it
            Assert.Contains("intro text \"LEVEL 1: Warehouse, Docks\"", MusicPrompts.State());
        }

        [Fact]
        public void WithPointsAndNoWeaponBoughtTheBuyPromptShowsUntilTheLevelStartsAndTheTriggerShowsTheTutorial()
        {
            LoadLevel(points: 5000);
            Assert.Contains("prompts [WeaponBuyPrompt]", MusicPrompts.State());
            Pick("Pistol");
            Assert.DoesNotContain("prompts", MusicPrompts.State());

            Player.transform.position = MusicPrompts.TutorialTriggerPosition;
            Engine.Run(2);
            Assert.Contains("prompts [TutorialPrompt]", MusicPrompts.State());
            Assert.True(Stats._playerData.HasShowedTutorial01);
        }

        [Fact]
        public void WithAWeaponBoughtAndNoUpgradeTheNextLoadShowsTheUpgradeBuyPrompt()
        {
            LoadLevel(points: 5000);
            Click("Shotgun");
            Click("UnlockYes");
            OpenLevel();
            Engine.Run(2);
            Assert.Contains("prompts [UpgradeBuyPrompt]", MusicPrompts.State());
        }
    }
}
