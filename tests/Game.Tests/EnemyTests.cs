using System.Linq;
using DORSARA;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The enemy AI's rooms, evade and patrol, on the levels whose extra enemies show them (example/Enemies.cs).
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
