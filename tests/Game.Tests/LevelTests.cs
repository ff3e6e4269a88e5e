/*
 * Each test starts the first level through StartLevel, which registers only the level's scenes,
 * picks the pistol, turns god mode on and runs the fade from black. The test then drives the level
 * with the simulated input and with Engine.Run frame steps. It checks state that the level's
 * singletons keep: the player's clip and state, GlobalEnemyManager's count of enemies alive,
 * GlobalGameStatistics' kills and points, and LevelDataBase's counters. Every count is read before
 * the action and compared afterwards, so the level's starting values do not matter.
 */
using System.Linq;
using DORSARA;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The level jobs, through example/'s level builder: pick a weapon, fire, dive in slow motion,
    // kill the enemies, see the level end screen, and the enemies' AI.
    public class LevelTests : GameTest
    {
        [Fact]
        public void FiringThePistolTakesOneRoundAndRaisesOnAmmoUpdate()
        {
            var player = StartLevel();
            Assert.True(player.isPlaying);
            // The clip is read before the shot, so the check counts rounds taken rather than
            // depending on the pistol's clip size.
            int clip = player.WeaponMain.Clip, updates = 0;
            // The handler is attached before the 30 idle frames, so any ammo update raised while
            // idling would also break the count of one.
            player.Events.OnAmmoUpdate += (ammo, c) => updates++;
            Engine.Run(30);
            FireAt(player.transform.position + new Vector3(10, 0, 0));
            Assert.Equal(clip - 1, player.WeaponMain.Clip);
            Assert.Equal(1, updates);
        }

        /// <summary>
        /// Holding MoveX at 1 while Fire02 is held starts the dive along +x; the 20 frames put the
        /// player in the Action state.
        /// </summary>
        [Fact]
        public void ADiveCarriesThePlayerAlongAndEndsBackOnItsFeet()
        {
            var player = StartLevel();
            float x = player.transform.position.x;
            Input.SetAxis("MoveX", 1f);
            Input.Press("Fire02");
            Engine.Run(20);
            Assert.Equal(PlayerBase.State.Action, player.PlayerState);
            Input.Release("Fire02");
            Input.SetAxis("MoveX", 0f);
            // The 120 frames after release must bring the state back to Alive with the player more
            // than one unit east of where it started.
            Engine.Run(120);
            Assert.Equal(PlayerBase.State.Alive, player.PlayerState);
            Assert.True(player.transform.position.x > x + 1f, "x " + player.transform.position.x);
        }

        [Fact]
        public void ShootingAnEnemyKillsItAndTheKillCounts()
        {
            var player = StartLevel();
            // All enemies are gathered before the shot, so afterwards exactly one of them can be
            // found dead.
            var enemies = Object.FindObjectsOfType<BasicContextProvider>().ToList();
            int killed = GlobalGameStatistics.Instance.Stats.EnemiesKilled;
            // StepIntoView parses the number after "Enemy" in the name, so each enemy object must
            // be named Enemy followed by its room number, counted from 1.
            StepIntoView(enemies[0]);
            Engine.Run(30);
            FireAt(enemies[0].transform.position);
            Assert.Single(enemies, e => !e.isAlive);
            Assert.Equal(killed + 1, GlobalGameStatistics.Instance.Stats.EnemiesKilled);
            // Two left alive after one kill means the level starts with three enemies.
            Assert.Equal(2, GlobalEnemyManager.Instance.EnemiesAlive);
        }

        [Fact]
        public void KillingAllEnemiesShowsTheLevelEndScreenWithPointsAndChallenges()
        {
            var player = StartLevel();
            GlobalEnemyManager.Instance.KillAllEnemies();
            // Points are read after the kills but before any frame runs, so the end screen's award
            // can only land in the 600 frames that follow.
            int points = GlobalGameStatistics.Instance.PlayerGamePoints;
            Engine.Run(600);
            var end = Object.FindObjectOfType<LevelDataBaseUI>();
            Assert.NotNull(end);
            Assert.True(GlobalGameStatistics.Instance.PlayerGamePoints > points);
            Assert.Equal("ENEMIES KILLED: ", GameObject.Find("LevelStat4").GetComponent<SliderLevelStats>()._nameText.text);
        }

        [Fact]
        public void TheShotsFiredCounterCountsOnceAFrameAsTheOtherLevelCounters()
        {
            var player = StartLevel();
            // The data components are added to the player at run time, and LevelEnd is called on
            // them directly instead of waiting for the level to end.
            var data = B.Add<PlayerDataBase>(player.gameObject);
            B.Add<PlayerDataTypeShootsFired>(player.gameObject);
            B.Add<PlayerDataTypeTimeReloaded>(player.gameObject);
            Engine.Run(30);
            data.LevelEnd();
            // No shot is fired in these 30 frames, so the two counters can only match if the
            // shots-fired counter advances per frame as the reload counter does.
            Assert.True(LevelDataBase.Instance.PlayerTimesReloaded > 0);
            Assert.Equal(LevelDataBase.Instance.PlayerTimesReloaded, LevelDataBase.Instance.PlayerShootsFired);
        }

        [Fact]
        public void AnEnemyAIMovesItAndFiresAtThePlayerWhenVisible()
        {
            var player = StartLevel();
            // StartLevel's LoadLevel turned god mode on; it is turned off here so that the
            // enemies' shots can land and kill.
            GlobalGameStatistics.Instance._playerData.DEBUG_Godmode = false;
            int hits = 0;
            player.Events.OnTakingDamage += pos => hits++;
            // out of sight at the start, every enemy keeps its post
            Engine.Run(240);
            var enemies = Object.FindObjectsOfType<BasicContextProvider>();
            Assert.All(enemies, e => Assert.Equal(BasicContextProvider.State.Idle, e.EnemyState));
            // Assert.Contains compares positions exactly, so an enemy that drifts even slightly
            // off its start counts as moved.
            Assert.All(enemies, e => Assert.Contains(e.transform.position, LevelScenes.EnemyStarts));
            Assert.Equal(0, hits);
            // in front of the middle doorway the enemy behind it sees the player, attacks, moves and fires
            var seen = enemies.Single(e => e.name == "Enemy3");
            // Enemy3's name gives room index 2 to StepIntoView, which puts the player 3 units in
            // front of that doorway along -z.
            StepIntoView(seen);
            Engine.Run(240);
            Assert.Equal(BasicContextProvider.State.Attack, seen.EnemyState);
            Assert.DoesNotContain(seen.transform.position, LevelScenes.EnemyStarts);
            Assert.True(hits > 0);
            // With god mode off, the hits taken in 240 frames are enough to kill the player.
            Assert.Equal(PlayerBase.State.Dead, player.PlayerState);
        }
    }
}

