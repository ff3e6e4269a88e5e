using DORSARA;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class MenuFlowTests : GameTest
    {
        public MenuFlowTests() { FreshProcess(); }

        [Fact]
        public void PlainStartStopsAtTheSteamLaunchCheck()
        {
            SceneManager.LoadScene(0);
            Assert.Equal(Scenes.First, Scene);
            Assert.True(Engine.QuitRequested);
            Assert.NotNull(SteamShitBase.Instance);
        }

        [Fact]
        public void NewGameReachesTheLevelSelectAndPickingALevelLoadsItsScene()
        {
            Scenes.StartAt(Scenes.MainMenu);
            Engine.Run(10);
            Click("BackButton");
            Click("NewGameButton");
            Click("NewNormalButton");
            Assert.Equal("Intro_Busted_01", Scene);
            RunUntilScene(Scenes.MainMenu);
            Engine.Run(10);

            var first = GameData.Levels.LevelItemData[0];
            Click(first.SimpleName);
            Click("StartLevelButton");
            Engine.Run(2);
            Assert.Equal(first.Scene, Scene);
            Assert.Equal(0, GlobalGameStatistics.Instance.CurrentLevel);
        }

        [Fact]
        public void TheSaveWrittenAfterALevelIsReadBackOnContinueAfterARestart()
        {
            Scenes.StartAt(Scenes.MainMenu);
            Engine.Run(10);
            Click(GameData.Levels.LevelItemData[0].SimpleName);
            Click("StartLevelButton");
            Engine.Run(2);
            Click("Pistol");
            Engine.Run(60);
            ClearLevel();                            // the level end screen comes in
            Click("Continue");
            RunUntilScene(Scenes.MainMenu);          // first clear: a cutscene, then the level select
            Engine.Run(120);                         // the level select saves after its unlock notice
            Assert.True(GlobalGameStatistics.Instance.CheckIfSaveExistWithInt(2));

            FreshProcess(Scenes.MainMenu);
            Click("BackButton");
            Click("ContinueButton");
            Engine.Run(2);
            Click("ContinueNormalButton");
            var data = GlobalGameStatistics.Instance._playerData;
            Assert.Equal(1, data.LevelsUnlocked);
            Assert.True(data.LevelData[0].LevelCompleted);
            Assert.True(GlobalGameStatistics.Instance.HasLoadedSavedData());
        }
    }
}
