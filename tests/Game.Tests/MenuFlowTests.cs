/*
 * Tests of the menus, each starting from FreshProcess with no scene, so the save system's statics
 * are back at their initial values and every scene is registered. Most tests start the main menu
 * and move on by named clicks, synchronous scene loads and frame runs; RunUntilScene waits out
 * cutscenes. Two tests build their UI from code with the B helpers and LevelPrefabs and then drive
 * the components directly. The save test writes to the per-test DataPath and calls FreshProcess a
 * second time, so the continued game can only get its data from disk.
 */
using System.Linq;
using Assets.LevelSelectMenu.Scripts;
using DORSARA;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using _DORSARA.LevelEndScreen.Scripts;
using Xunit;

namespace Game.Tests
{
    public class MenuFlowTests : GameTest
    {
        /// <summary>
        /// The constructor of GameTest runs first and resets the engine; this one then resets the
        /// save statics as well and leaves the choice of scene to each test.
        /// </summary>
        public MenuFlowTests() { FreshProcess(); }

        [Fact]
        public void PlainStartStopsAtTheSteamLaunchCheck()
        {
            // Build index 0 is loaded directly rather than through Scenes.StartAt, as a plain
            // launch would load it.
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
            // The click loads the intro scene at once, so its name can be checked before any frame
            // runs.
            Assert.Equal("Intro_Busted_01", Scene);
            // The intro ends on its own; RunUntilScene steps up to 900 frames until the main menu
            // is back.
            RunUntilScene(Scenes.MainMenu);
            Engine.Run(10);

            var first = GameData.Levels.LevelItemData[0];
            Click(first.SimpleName);
            Click("StartLevelButton");
            Engine.Run(2);
            Assert.Equal(first.Scene, Scene);
            Assert.Equal(0, GlobalGameStatistics.Instance.CurrentLevel);
        }

        // The card view of the levels (LevelMenuHandlerBase, which no scene of the example holds), in the main menu
        // with its inspector's parts: a card per level and the two arrows.
        [Fact]
        public void TheLevelCardsGridStartsEveryRowAtTheFirstRowsLeftEdge()
        {
            Scenes.StartAt(Scenes.MainMenu);
            Engine.Run(2);
            // B.Ui builds the canvas object and the card template from code.
            var canvas = B.Ui("Cards");
            var card = B.Ui("Card");
            B.Add<EventTrigger>(card);
            B.Add<Button>(card);
            LevelPrefabs.Art(B.Add<LevelInfoDisplayBase>(card, "_challengeSystemDisplay", new ChallengeSystemDisplayBase[0]),
                "_levelNameText", "_canvasGroup", "_canvasGroupGridView", "_selectionButtonCanvas", "_levelNumberGridView", "_levelBackgroundGridView");
            var arrow = B.Ui("Arrow");
            LevelPrefabs.Art(B.Add<LevelMenuNavigationArrowBase>(arrow), "_canvasGroup", "_rectTransform");
            // The menu object stays inactive while the handler is added and its fields are filled,
            // so Unity defers the handler's Awake and OnEnable until the SetActive(true) below,
            // when every reference is already in place.
            var menu = B.Go("LevelMenu");
            menu.SetActive(false);
            var handler = B.Add<LevelMenuHandlerBase>(menu, "_levelPrefab", LevelPrefabs.Prefab(card), "_arrowBasePrefab", LevelPrefabs.Prefab(arrow).GetComponent<LevelMenuNavigationArrowBase>(),
                "_canvas", B.Add<Canvas>(canvas), "_canvasGroupInteractive", B.Add<CanvasGroup>(canvas), "_postProcessVolumeBlur", B.Add<PostProcessVolume>(B.Go("Blur")),
                "_levelPlayerListBase", GameData.Levels, "_widht", 1700, "_height", 1000);
            menu.SetActive(true);
            Engine.Run(2);
            // The grid is arranged directly with an argument of 0, and two more frames let the
            // layout settle before the positions are read.
            handler.ArrangeMenuGrid(0f);
            Engine.Run(2);
            var x = canvas.GetComponentsInChildren<LevelInfoDisplayBase>().Select(c => ((RectTransform)c.transform).anchoredPosition.x).ToArray();
            Assert.Equal(GameData.Levels.LevelItemData.Length, x.Length);
            // Rows of seven mean that cards 7, 14, 21 and 28 each open a row and share card 0's x;
            // reading index 28 requires at least 29 levels.
            Assert.Equal(new[] { x[0], x[0], x[0], x[0] }, new[] { x[7], x[14], x[21], x[28] });
        }

        // A scroll list that scrolls itself (AutoScrollRectBase) moves at its speed per second and stops at its end.
        [Fact]
        public void AnAutoScrollingListMovesAtItsSpeedPerSecondAndStopsAtTheBottom()
        {
            var list = B.Ui("Credits");
            var scroll = B.Add<ScrollRect>(list);
            // A speed of -0.5 moves the normalized position from 1 toward 0: 60 frames at 60 per
            // second give 1 - 0.5 = 0.5, checked to one decimal, and the next 120 frames would
            // pass 0, where the position stops.
            B.Add<AutoScrollRectBase>(list, "myScrollRect", scroll, "speed", -0.5f);
            Engine.Run(60);
            Assert.Equal(0.5f, scroll.verticalNormalizedPosition, 1);
            Engine.Run(120);
            Assert.Equal(0f, scroll.verticalNormalizedPosition);
        }

        [Fact]
        public void TheSaveWrittenAfterALevelIsReadBackOnContinueAfterARestart()
        {
            Scenes.StartAt(Scenes.MainMenu);
            Engine.Run(10);
            Click(GameData.Levels.LevelItemData[0].SimpleName);
            Click("StartLevelButton");
            Engine.Run(2);
            // The weapon button is clicked directly, and 60 frames replace the wait that Pick
            // would run.
            Click("Pistol");
            Engine.Run(60);
            ClearLevel();                            // the level end screen comes in
            Click("Continue");
            RunUntilScene(Scenes.MainMenu);          // first clear: a cutscene, then the level select
            Engine.Run(120);                         // the level select saves after its unlock notice
            // Difficulty 2 is Normal, the value that FreshProcess sets and that the
            // ContinueNormalButton below loads.
            Assert.True(GlobalGameStatistics.Instance.CheckIfSaveExistWithInt(2));

            // The second FreshProcess stands in for a restart: the in-memory save is replaced, so
            // the values checked below must come from the file written above.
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
