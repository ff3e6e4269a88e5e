using System;
using DORSARA;
using DORSARA.EnemyUnitBase;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The boss of a chapter's last level and the unit of Level06 (example/Bosses.cs).
    public class BossUnitTests : GameTest
    {
        static bool Near(Vector3 a, Vector3 b) => Mathf.Abs(a.x - b.x) <= 2.5f && Mathf.Abs(a.z - b.z) <= 2.5f;

        [Fact]
        public void ShootingTheBossDeadEndsTheLevelWhileItsEnemiesLive()
        {
            StartLevel(6);
            var boss = UnityEngine.Object.FindObjectOfType<EnemyBossContextProvider>();
            Assert.True(GlobalEnemyManager.Instance.IsBossLevel);
            // each hit plays its evade, during which it cannot be hit; the player shoots once it is past the south wall
            for (int i = 0; i < 600 && boss.health > 0; i++)
                if (boss.position.z > -13f && boss.CanBeKilled()) FireAt(boss.position); else Engine.Step();
            Assert.Equal(0, boss.health);
            Engine.Run(400);
            Assert.True(Stats.allEnemiesDead);
            Assert.Equal(3, GlobalEnemyManager.Instance.EnemiesAlive);
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<LevelDataBaseUI>());
        }

        [Fact]
        public void TheUnitPatrolsFromWaypointToWaypoint()
        {
            StartLevel(Bosses.UnitLevel);
            var unit = UnityEngine.Object.FindObjectOfType<EnemyUnitBaseContextProvider>();
            Assert.Equal(3, ((EnemyUnitContext)unit.GetContext(Guid.Empty)).waypoints.Count);
            foreach (var waypoint in new[] { Bosses.UnitWaypoints[1], Bosses.UnitWaypoints[2] })
            {
                for (int i = 0; i < 60 * 40 && !Near(unit.position, waypoint); i++) Engine.Step();
                Assert.True(Near(unit.position, waypoint), "unit at " + unit.position + ", not by " + waypoint);
            }
        }
    }
}
