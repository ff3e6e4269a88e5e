using System.Linq;
using DORSARA;
using Example;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The level jobs, through example/'s level builder: pick a weapon, fire, dive in slow motion,
    // kill the enemies, see the level end screen, and the enemies' AI.
    public class LevelTests : GameTest
    {
        PlayerBase Player => GlobalEnemyManager.Instance.PlayerBase;

        // Loads the first level with the managers, picks the pistol on the weapon-select screen and waits for the fade.
        PlayerBase StartLevel()
        {
            GameManager.Instance.LastSelectedWeapon = null;
            GameManager.Instance.SelectWeaponOnLevelLoad = true;
            LevelScenes.Register();
            Scenes.StartAt(GameData.Levels.LevelItemData[0].Scene);
            GlobalGameStatistics.Instance._playerData.DEBUG_Godmode = true;
            Engine.Run(2);
            GameObject.Find("Pistol").GetComponent<Button>().onClick.Invoke();
            Engine.Run(90);
            return Player;
        }

        Player Input => ReInput.players.GetPlayer(0);

        // Aims as the mouse does (PlayerBaseCrosshair keeps its crosshair point), then presses and releases Fire01.
        void Fire(Vector3 at)
        {
            B.Set(Player.GetComponent<PlayerBaseCrosshair>(), "crosshairVector", at);
            Player.CrosshairPosition = at;
            Input.Press("Fire01");
            Engine.Step();
            Input.Release("Fire01");
            Engine.Step();
        }

        // The enemies keep their posts in the three back rooms; the player steps in front of an enemy's doorway to see it.
        void StepIntoView(BasicContextProvider enemy)
        {
            int i = int.Parse(enemy.name.Substring("Enemy".Length)) - 1;
            Player.transform.position = LevelScenes.Doorways[i] + new Vector3(0, 0, -3);
        }

        [Fact]
        public void FiringThePistolTakesOneRoundAndRaisesOnAmmoUpdate()
        {
            var player = StartLevel();
            Assert.True(player.isPlaying);
            int clip = player.WeaponMain.Clip, updates = 0;
            player.Events.OnAmmoUpdate += (ammo, c) => updates++;
            Engine.Run(30);
            Fire(player.transform.position + new Vector3(10, 0, 0));
            Assert.Equal(clip - 1, player.WeaponMain.Clip);
            Assert.Equal(1, updates);
        }

        [Fact]
        public void ADiveInSlowMotionDropsTheTimeScaleAndItReturnsAfter()
        {
            var player = StartLevel();
            Input.SetAxis("MoveX", 1f);
            Input.Press("SlowMotion");
            Input.Press("Fire02");
            Engine.Run(20);
            Assert.Equal(PlayerBase.State.Action, player.PlayerState);
            Assert.True(Time.timeScale < 0.9f);
            Input.Release("SlowMotion");
            Input.Release("Fire02");
            Input.SetAxis("MoveX", 0f);
            Engine.Run(120);
            Assert.True(Time.timeScale >= 1f, "time scale " + Time.timeScale);
            Assert.Equal(PlayerBase.State.Alive, player.PlayerState);
        }

        [Fact]
        public void ShootingAnEnemyKillsItAndTheKillCounts()
        {
            var player = StartLevel();
            var enemies = Object.FindObjectsOfType<BasicContextProvider>().ToList();
            int killed = GlobalGameStatistics.Instance.Stats.EnemiesKilled;
            StepIntoView(enemies[0]);
            Engine.Run(30);
            Fire(enemies[0].transform.position);
            Assert.Single(enemies, e => !e.isAlive);
            Assert.Equal(killed + 1, GlobalGameStatistics.Instance.Stats.EnemiesKilled);
            Assert.Equal(2, GlobalEnemyManager.Instance.EnemiesAlive);
        }

        [Fact]
        public void KillingAllEnemiesShowsTheLevelEndScreenWithPointsAndChallenges()
        {
            var player = StartLevel();
            foreach (var enemy in Object.FindObjectsOfType<BasicContextProvider>().ToList())
            {
                StepIntoView(enemy);
                Engine.Run(30);
                Fire(enemy.transform.position);
            }
            Assert.Equal(0, GlobalEnemyManager.Instance.EnemiesAlive);
            int points = GlobalGameStatistics.Instance.PlayerGamePoints;
            Engine.Run(600);
            var end = Object.FindObjectOfType<LevelDataBaseUI>();
            Assert.NotNull(end);
            var challenges = end.GetComponentsInChildren<_DORSARA.LevelEndScreen.Scripts.ChallengeSystemDisplayBase>();
            Assert.Equal(3, challenges.Length);
            Assert.True(GlobalGameStatistics.Instance.PlayerGamePoints > points);
            Assert.Equal("ENEMIES KILLED: ", GameObject.Find("LevelStat4").GetComponent<SliderLevelStats>()._nameText.text);
        }

        [Fact]
        public void AnEnemyAIMovesItAndFiresAtThePlayerWhenVisible()
        {
            var player = StartLevel();
            GlobalGameStatistics.Instance._playerData.DEBUG_Godmode = false;
            int hits = 0;
            player.Events.OnTakingDamage += pos => hits++;
            // out of sight at the start, every enemy keeps its post
            Engine.Run(240);
            var enemies = Object.FindObjectsOfType<BasicContextProvider>();
            Assert.All(enemies, e => Assert.Equal(BasicContextProvider.State.Idle, e.EnemyState));
            Assert.All(enemies, e => Assert.Contains(e.transform.position, LevelScenes.EnemyStarts));
            Assert.Equal(0, hits);
            // in front of the middle doorway the enemy behind it sees the player, attacks, moves and fires
            var seen = enemies.Single(e => e.name == "Enemy3");
            StepIntoView(seen);
            Engine.Run(240);
            Assert.Equal(BasicContextProvider.State.Attack, seen.EnemyState);
            Assert.DoesNotContain(seen.transform.position, LevelScenes.EnemyStarts);
            Assert.True(hits > 0);
            Assert.Equal(PlayerBase.State.Dead, player.PlayerState);
        }
    }
}

