using System;
using System.IO;
using DORSARA;
using Example;
using Rewired;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Each test starts from an empty engine and its own save folder.
    // The helpers the test files share: the first level through example/'s builders, input and clicks.
    public abstract class GameTest : IDisposable
    {
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
            Engine.Reset();
        }

        public void Dispose()
        {
            GlobalSaveSystemBase.Diffuculty = 2;
            Engine.Reset();
            if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
        }

        protected static PlayerBase Player => GlobalEnemyManager.Instance.PlayerBase;
        protected static Rewired.Player Input => ReInput.players.GetPlayer(0);
        protected static GlobalGameStatistics Stats => GlobalGameStatistics.Instance;
        protected static string Scene => SceneManager.GetActiveScene().name;

        protected static void Click(string name) => Assert.True(Commands.Click(name), "click " + name);

        // A new process: the save system's statics, which outlive the engine's reset, at their initial values;
        // with a scene, started there and its first frames run.
        protected static void FreshProcess(string scene = null)
        {
            Engine.Reset();
            GlobalSaveSystemBase.Diffuculty = 2;
            GlobalSaveSystemBase.Data = new GlobalGameStatistics.PlayerData(-50f);
            Scenes.RegisterAll();
            if (scene == null) return;
            Scenes.StartAt(scene);
            Engine.Run(10);
        }

        // Runs frames until the scene is loaded (a cutscene video ends on its own).
        protected static void RunUntilScene(string name)
        {
            for (int i = 0; i < 900 && Scene != name; i++) Engine.Step();
            Assert.Equal(name, Scene);
        }

        // Kills the enemies left and lets the level end screen show its stats and challenges.
        protected static void ClearLevel()
        {
            GlobalEnemyManager.Instance.KillAllEnemies();
            for (int i = 0; i < 900 && Object.FindObjectOfType<LevelDataBaseUI>() == null; i++) Engine.Step();
            Engine.Run(200);
        }

        // Starts a level (the first by default) on its weapon-select screen, with all scenes registered or only the levels';
        // from a running game (the managers up), it is loaded as the level select loads it.
        protected static void OpenLevel(bool levelOnly = false, int level = 0)
        {
            GameManager.Instance.LastSelectedWeapon = null;
            GameManager.Instance.SelectWeaponOnLevelLoad = true;
            if (Stats != null) { SceneManager.LoadScene(GameData.Levels.LevelItemData[level].Scene); return; }
            if (levelOnly) LevelScenes.Register(); else Scenes.RegisterAll();
            Scenes.StartAt(GameData.Levels.LevelItemData[level].Scene);
        }

        // The same with its first two frames run. God mode keeps the enemies' bullets from ending a test early;
        // the tests that want the player hit turn it off.
        protected static void LoadLevel(bool levelOnly = false, int? points = null, int level = 0)
        {
            OpenLevel(levelOnly, level);
            Stats._playerData.DEBUG_Godmode = true;
            if (points.HasValue) Stats.PlayerGamePoints = points.Value;
            Engine.Run(2);
        }

        // Picks a weapon on the select screen and waits for the fade from black.
        protected static PlayerBase Pick(string weapon, int frames = 90)
        {
            GameObject.Find(weapon).GetComponent<Button>().onClick.Invoke();
            Engine.Run(frames);
            return Player;
        }

        // A level (only its scenes; the first by default) with the pistol picked, the player immortal and the enemies at work.
        protected static PlayerBase StartLevel(int level = 0)
        {
            LoadLevel(levelOnly: true, level: level);
            return Pick("Pistol");
        }

        protected static void Tap(string action)
        {
            Input.Press(action);
            Engine.Step();
            Input.Release(action);
            Engine.Step();
        }

        // Aims as the mouse does (PlayerBaseCrosshair keeps its crosshair point), then taps Fire01.
        protected static void FireAt(Vector3 at)
        {
            B.Set(Player.GetComponent<PlayerBaseCrosshair>(), "crosshairVector", at);
            Player.CrosshairPosition = at;
            Tap("Fire01");
        }

        // The enemies keep their posts in the three back rooms; the player steps in front of a room's doorway to see its enemy.
        protected static void StepIntoView(int room) => Player.transform.position = LevelScenes.Doorways[room] + new Vector3(0, 0, -3);
        protected static BasicContextProvider Enemy(string name) => GameObject.Find(name).GetComponent<BasicContextProvider>();
        protected static void StepIntoView(BasicContextProvider enemy) => StepIntoView(int.Parse(enemy.name.Substring("Enemy".Length)) - 1);
    }
}
