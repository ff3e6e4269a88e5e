using System;
using System.IO;
using System.Linq;
using DORSARA;
using Example;
using UnityEngine;
using UnityEngine.Playables;
using Xunit;

namespace Game.Tests
{
    // The enemy AI's rooms, evade and patrol, on the levels whose extra enemies show them (example/Enemies.cs), and a rest
    // area with its interaction point.
    public class EnemyTests : GameTest
    {
        [Fact]
        public void KillingAnEnemyAlertsTheOtherInItsRoomThoughItSeesNoOne()
        {
            StartLevel(1);
            var mate = Enemy("Enemy4");
            StepIntoView(0);
            Engine.Run(30);
            Assert.Equal(BasicContextProvider.State.Idle, mate.EnemyState);
            FireAt(Enemy("Enemy1").transform.position);
            Assert.Equal(BasicContextProvider.State.Attack, mate.EnemyState);
            Assert.False(mate.canSeePlayer);
            Assert.Equal(BasicContextProvider.State.Idle, Enemy("Enemy2").EnemyState);
        }

        [Fact]
        public void AnEnemyJoiningARoomInActionIsAlertedOnce()
        {
            OpenLevel(levelOnly: true);
            GameObject.Find("AIRoomBack1").GetComponent<AIRoom>().IsCurrenltyInAction = true;
            Engine.Run(30);
            var enemy = Enemy("Enemy1");
            Assert.Equal(BasicContextProvider.State.Alert, enemy.EnemyState);
            Assert.Equal(BasicContextProvider.State.Idle, Enemy("Enemy2").EnemyState);
            // it registered once: the room still in action does not alert it again
            enemy.EnemyState = BasicContextProvider.State.Idle;
            Engine.Run(120);
            Assert.Equal(BasicContextProvider.State.Idle, enemy.EnemyState);
        }

        [Fact]
        public void AnEnemyTurnedAwayInAttackTurnsToThePlayerAndFires()
        {
            var player = StartLevel();
            var enemy = Enemy("Enemy1");
            StepIntoView(0);
            for (int i = 0; i < 300 && enemy.EnemyState != BasicContextProvider.State.Attack; i++) Engine.Step();
            enemy.transform.rotation = Quaternion.LookRotation((enemy.Position - player.transform.position).OnlyXZ());
            int clip = enemy.Weapon.Clip;
            Engine.Run(60);
            Assert.True(Vector3.Angle(enemy.Forward, (player.transform.position - enemy.Position).OnlyXZ()) < 35f, "enemy faces " + enemy.Forward);
            Assert.True(enemy.Weapon.Clip < clip, "clip " + enemy.Weapon.Clip);
        }

        [Fact]
        public void AHitThatDoesNotKillMakesTheEnemyDodgeAndAttackAgainUntilTheSecondHit()
        {
            StartLevel(2);
            var enemy = Enemy("Enemy1");
            Assert.True(enemy.HasBulletWast);
            StepIntoView(0);
            Engine.Run(30);
            FireAt(enemy.transform.position);
            Assert.True(enemy.isAlive);
            Assert.Equal(BasicContextProvider.State.Dodge, enemy.EnemyState);
            Engine.Run(40);
            Assert.Equal(BasicContextProvider.State.Attack, enemy.EnemyState);
            FireAt(enemy.transform.position);
            Assert.False(enemy.isAlive);
        }

        // A rest area by Enemy1 in the west back room with one interaction point, a 2 s clip, in its corner: an idle enemy
        // entering the area is sent to the point (value 100: every roll passes), and plays the clip there. Both triggers
        // are on a layer that weapons do not meet, so an enemy's held pistol does not enter them.
        const int RestLayer = 16;
        static EnemyBaseInteraction RestArea()
        {
            Physics.IgnoreLayerCollision(RestLayer, Layers.Weapons);
            var area = B.Go("RestArea", null, new Vector3(-11, 1, 11.5f));
            area.layer = RestLayer;
            var box = B.Add<BoxCollider>(area);
            box.isTrigger = true;
            box.size = new Vector3(3, 2, 3);
            var spot = B.Go("RestPoint", null, new Vector3(-11.5f, 0, 12));
            spot.transform.rotation = Quaternion.Euler(0, 90, 0);
            spot.layer = RestLayer;
            var sphere = B.Add<SphereCollider>(spot);
            sphere.isTrigger = true;
            sphere.radius = 0.5f;
            var clip = ScriptableObject.CreateInstance<PlayableAsset>();
            clip.duration = 2;
            var point = B.Add<EnemyBaseInteraction>(spot, "_PlayableAsset", clip);
            B.Add<EnemyBaseTriggerInteraction>(area, "_EnemyBaseInteraction", new[] { point }, "value", 100);
            return point;
        }

        // A body that is no enemy: a crate in the back room, which Carry moves (three frames) and returns what the game
        // logged meanwhile.
        static GameObject Crate()
        {
            var crate = B.Go("Crate", null, new Vector3(-11, 0, 8));
            B.Add<BoxCollider>(crate).size = new Vector3(0.5f, 0.5f, 0.5f);
            B.Add<Rigidbody>(crate).isKinematic = true;
            return crate;
        }

        static string Carry(GameObject body, Vector3 to)
        {
            var log = new StringWriter();
            var stdout = Console.Out;
            Console.SetOut(log);
            try { body.transform.position = to; Engine.Run(3); }
            finally { Console.SetOut(stdout); }
            return log.ToString();
        }

        [Fact]
        public void ACratePassingThroughARestAreaNeitherFailsNorCutsTheEnemysInteractionShort()
        {
            StartLevel();
            var enemy = Enemy("Enemy1");
            RestArea();
            var crate = Crate();
            Vector3 away = crate.transform.position, inArea = new Vector3(-10.5f, 0, 11);
            // through the empty area (its roll passes)
            Assert.DoesNotContain("Exception", Carry(crate, inArea) + Carry(crate, away));
            // the enemy walks in and is sent to the point; the crate passes through meanwhile
            enemy.MoveDirectTo(inArea);
            for (int i = 0; i < 300 && enemy.EnemyState != BasicContextProvider.State.Interaction; i++) Engine.Step();
            Assert.Equal(BasicContextProvider.State.Interaction, enemy.EnemyState);
            Assert.DoesNotContain("Exception", Carry(crate, inArea) + Carry(crate, away));
            Assert.Equal(BasicContextProvider.State.Interaction, enemy.EnemyState);
            Assert.True(GameObject.Find("RestArea").GetComponent<EnemyBaseTriggerInteraction>().IsOccupied);
        }

        [Fact]
        public void ACrateAtTheInteractionPointIsNotTurnedAndTheEnemyRestsAgainWhenItsClipEnds()
        {
            StartLevel();
            var enemy = Enemy("Enemy1");
            var point = RestArea();
            var crate = Crate();
            enemy.MoveDirectTo(new Vector3(-10.5f, 0, 11));
            for (int i = 0; i < 600 && enemy._PlayableDirector.state != PlayState.Playing; i++) Engine.Step();
            Assert.Equal(PlayState.Playing, enemy._PlayableDirector.state);
            Carry(crate, point.Position + new Vector3(0.3f, 0, 0));
            Engine.Run(60);
            Assert.Equal(Quaternion.identity, crate.transform.rotation);
            Engine.Run(90);
            Assert.Equal(BasicContextProvider.State.Idle, enemy.EnemyState);
        }

        [Fact]
        public void AnEnemyWithAPatrolPathWalksItsPointsWhileResting()
        {
            StartLevel(3);
            var enemy = Enemy("Enemy1");
            var xs = Enumerable.Range(0, 40).Select(i => { Engine.Run(15); return enemy.Position.x; }).ToList();
            Assert.True(xs.Min() < -11f && xs.Max() > -7f, string.Join(" ", xs));
            Assert.Equal(BasicContextProvider.State.Idle, enemy.EnemyState);
        }
    }
}
