using System;
using Apex.AI.Components;
using DORSARA;
using DORSARA.EnemyUnitBase;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The boss of a chapter's last level and the units of Level06 (example/Bosses.cs).
    public class BossUnitTests : GameTest
    {
        static bool Near(Vector3 a, Vector3 b) => Mathf.Abs(a.x - b.x) <= 2.5f && Mathf.Abs(a.z - b.z) <= 2.5f;
        static EnemyUnitBaseContextProvider Unit(string name) => GameObject.Find(name).GetComponent<EnemyUnitBaseContextProvider>();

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
            var unit = Unit("Unit");
            foreach (var waypoint in new[] { Bosses.UnitWaypoints[1], Bosses.UnitWaypoints[2] })
            {
                for (int i = 0; i < 60 * 40 && !Near(unit.position, waypoint); i++) Engine.Step();
                Assert.True(Near(unit.position, waypoint), "unit at " + unit.position + ", not by " + waypoint);
            }
        }

        [Fact]
        public void OnARaisedFloorTheUnitScansItAndPatrolsToAWaypointOnIt()
        {
            OpenLevel(levelOnly: true, level: Bosses.UnitLevel);
            var unit = Unit("Unit");
            // a stage 1 m high under the west half of the room: the unit and its first two waypoints stand on it
            var stage = B.Go("Stage", null, new Vector3(-9, 0.5f, -5.5f));
            stage.layer = Layers.Floor;
            B.Add<BoxCollider>(stage).size = new Vector3(10, 1, 17);
            unit.transform.position += Vector3.up;
            foreach (var i in new[] { 0, 1 }) GameObject.Find("UnitWaypoint" + i).transform.position += Vector3.up;
            Engine.Run(2);
            Pick("Pistol");
            var scanned = ((EnemyUnitContext)unit.GetContext(Guid.Empty)).sampledPositions;
            Assert.Contains(scanned, p => Mathf.Abs(p.y - 1f) < 0.001f);
            var waypoint = Bosses.UnitWaypoints[1];
            for (int i = 0; i < 60 * 40 && !Near(unit.position, waypoint); i++) Engine.Step();
            Assert.True(Near(unit.position, waypoint), "unit at " + unit.position + ", not by " + waypoint);
        }

        [Fact]
        public void TheBossTurnsToThePlayerAgainAfterARoll()
        {
            var player = StartLevel(6);
            var boss = UnityEngine.Object.FindObjectOfType<EnemyBossContextProvider>();
            boss.GetComponent<UtilityAIComponent>().Pause();
            boss.EvadeRollForward();
            // the player east of the boss: while it rolls it faces +z, after the roll it turns east to him
            player.transform.position = boss.position + new Vector3(8, 0, 0);
            Engine.Run(20);
            Assert.True(Vector3.Angle(boss.forward.OnlyXZ(), Vector3.forward) < 1f, "rolling boss faces " + boss.forward);
            Engine.Run(60);
            Vector3 toPlayer = (player.transform.position - boss.position).OnlyXZ();
            Assert.True(Vector3.Angle(boss.forward, toPlayer) < 5f, "boss faces " + boss.forward + ", player at " + toPlayer);
        }

        [Fact]
        public void TheArmedUnitGoesToAScannedPositionOnTheFloor()
        {
            StartLevel(Bosses.UnitLevel);
            var unit = Unit("ArmedUnit");
            var scanned = ((EnemyUnitContext)unit.GetContext(Guid.Empty)).sampledPositions;
            var to = unit.navMeshAgent.destination;
            for (int i = 0; i < 300 && unit.navMeshAgent.destination == to; i++) Engine.Step();
            to = unit.navMeshAgent.destination;
            Assert.Contains(to, scanned);
            // its scan by the south wall (z = -14) keeps to the floor: every point on it, none in a wall
            foreach (var p in scanned)
                Assert.True(Physics.Raycast(p + Vector3.up, -Vector3.up, 1.5f, Layers.Mask(Layers.Floor))
                            && Physics.OverlapSphere(p + Vector3.up, 0f, Layers.Mask(Layers.Obstacle)).Length == 0, "scanned " + p);
            for (int i = 0; i < 180 && Vector3.Distance(unit.position, to) > 0.01f; i++) Engine.Step();
            Assert.True(Vector3.Distance(unit.position, to) <= 0.01f, "unit at " + unit.position + ", not at " + to);
        }
    }
}
