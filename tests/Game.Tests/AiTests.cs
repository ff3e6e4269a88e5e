using System.Collections.Generic;
using System.Linq;
using Apex.AI.Components;
using DORSARA;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The enemy-AI jobs (Apex stand-in, the missing AI classes), on the level that example/ builds.
    public class AiTests : GameTest
    {
        static BasicContext Context(BasicContextProvider e) => (BasicContext)e.GetContext(System.Guid.Empty);
        static void PauseAI(BasicContextProvider e) => e.GetComponent<UtilityAIComponent>().Pause();

        // --- Apex stand-in: the project's scorers and actions ---

        [Fact]
        public void MoveToBestPositionPicksThePositionBestDistanceToPlayerRanksFirst()
        {
            OpenLevel(levelOnly: true);
            var enemy = Enemy("Enemy1");
            var move = enemy.GetComponent<UtilityAIComponent>().ais.First(a => a.name == "Move").defaultAction as MoveToBestPosition;
            Vector3 player = LevelScenes.PlayerStart, toEnemy = (enemy.Position - player).normalized;
            // Aggressiveness 0.5 wants 10.5 m from the player, on the enemy's side of it.
            var preferred = player + toEnemy * 10.5f;
            var farSide = player + new Vector3(10.5f, 0, 0);
            // The far-side point would tie with the preferred one (and win, being first) without the side rule.
            var options = new List<Vector3> { player + toEnemy * 6f, farSide, preferred };
            Assert.Equal(preferred, move.GetBest(Context(enemy), options));
        }

        [Fact]
        public void WhileTheReloadStateRunsTheAIWaitsAndReloadsWhenItEnds()
        {
            StartLevel();
            var enemy = Enemy("Enemy1");
            var animator = enemy.GetComponent<Animator>();
            var reloading = new IsWeaponReloading();
            enemy.Weapon.Clip = 0;
            animator.ResetTrigger("Reloading");

            animator.EnterState("Reload", 1);
            Engine.Run(30);
            Assert.Equal(0f, reloading.Score(Context(enemy)));
            Assert.Equal(0, enemy.Ammo);
            Assert.False(animator.GetBool("Reloading"));

            animator.ExitState("Reload", 1);
            Engine.Run(10);
            Assert.True(animator.GetBool("Reloading"));
            Assert.True(enemy.Ammo > 0);
            // the trigger plays the reload state again; when it ends the weapon is back to Fire
            Engine.Run(100);
            Assert.Equal(-500f, reloading.Score(Context(enemy)));
        }

        [Fact]
        public void ADeadAllyInPlainViewAlertsAnEnemyButNotOneBehindAWall()
        {
            // Level02: Enemy4 shares the west room with Enemy1; Enemy3 stands in the middle room, 7 m from Enemy1, a wall between
            StartLevel(1);
            foreach (var e in Object.FindObjectsOfType<BasicContextProvider>()) PauseAI(e);
            var mate = Enemy("Enemy4");
            var behindWall = Enemy("Enemy3");
            behindWall.transform.position = new Vector3(-2, 0, 10);
            Enemy("Enemy1").isAlive = false;
            // the room's alert makes the mate attack, which the body in view leaves as it is
            var scan = new ScanForDeadEnemies();
            Assert.Equal(BasicContextProvider.State.Attack, mate.EnemyState);
            scan.Execute(Context(mate));
            Assert.Equal(BasicContextProvider.State.Attack, mate.EnemyState);
            // resting again, the mate is alerted by the body it sees; the enemy behind the wall is not
            mate.EnemyState = BasicContextProvider.State.Idle;
            scan.Execute(Context(mate));
            scan.Execute(Context(behindWall));
            Assert.Equal(BasicContextProvider.State.Alert, mate.EnemyState);
            Assert.Equal(BasicContextProvider.State.Idle, behindWall.EnemyState);
        }

        [Fact]
        public void OnePingPongPatrolActionKeepsEachEnemysDirectionAndASinglePointStaysPut()
        {
            StartLevel();
            var enemies = new[] { Enemy("Enemy1"), Enemy("Enemy2"), Enemy("Enemy3") };
            foreach (var e in enemies)
            {
                PauseAI(e);
                B.Set(e, "_patrolPingPong", true);
                e.patrolPoints.Clear();
                e.patrolPoints.Add(e.Position);
            }
            // Enemy1 and Enemy2 walk three points each, Enemy3 has one; the AI's patrol action serves them all
            foreach (var e in enemies.Take(2)) { e.patrolPoints.Add(e.Position + Vector3.right); e.patrolPoints.Add(e.Position + 2 * Vector3.right); }
            var patrol = new StartPatrolling();
            var first = new List<int>();
            var second = new List<int>();
            var single = new List<int>();
            for (int run = 0; run < 6; run++)
            {
                patrol.Execute(Context(enemies[0])); first.Add(enemies[0].currentPatrolIndex);
                if (run >= 2) { patrol.Execute(Context(enemies[1])); second.Add(enemies[1].currentPatrolIndex); }
                patrol.Execute(Context(enemies[2])); single.Add(enemies[2].currentPatrolIndex);
            }
            Assert.Equal(new[] { 0, 1, 2, 1, 0, 1 }, first);
            Assert.Equal(new[] { 0, 1, 2, 1 }, second);
            Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, single);
        }

        // --- The missing classes: CooldownTimer, EvadeNewDodge, EvadeDone, EvadeDoneBoss ---

        [Fact]
        public void TheAttackCooldownOpensAfter15sFromAwakeAndRestartsOnAttack()
        {
            OpenLevel(levelOnly: true);
            var enemy = Enemy("Enemy1");
            foreach (var e in Object.FindObjectsOfType<BasicContextProvider>()) PauseAI(e);
            var cooldown = new AlertCoolDown { state = BasicContextProvider.State.Attack, score = 1f };
            Assert.False(enemy.AttackCoolDown);
            Engine.Run(60 * 15 - 6);
            Assert.Equal(BasicContextProvider.State.Idle, enemy.EnemyState);
            Assert.Equal(1f, cooldown.Score(Context(enemy)));
            Engine.Run(12);
            Assert.True(enemy.AttackCoolDown);
            Assert.Equal(0f, cooldown.Score(Context(enemy)));

            enemy.EnemyState = BasicContextProvider.State.Attack;
            Assert.False(enemy.AttackCoolDown);
            Engine.Run(60 * 20);
            Assert.True(enemy.AttackCoolDown);
        }

        [Fact]
        public void EnteringTheDodgeStateReturnsToAttackWithAimAfter055s()
        {
            StartLevel();
            var enemy = Enemy("Enemy1");
            PauseAI(enemy);
            var aim = enemy._aimController;
            enemy.Dodge();
            Assert.Equal(BasicContextProvider.State.Dodge, enemy.EnemyState);
            Assert.Equal(0f, aim.weight);

            enemy.GetComponent<Animator>().EnterState("EvadeLeft");
            Engine.Run(30);
            Assert.Equal(BasicContextProvider.State.Dodge, enemy.EnemyState);
            Engine.Run(6);
            Assert.Equal(BasicContextProvider.State.Attack, enemy.EnemyState);
            Assert.Equal(1f, aim.weight);
            Assert.True(aim.DoRotation);
        }

        [Fact]
        public void LeavingTheEvadeStateRestoresSpeedAndAim()
        {
            StartLevel();
            var enemy = Enemy("Enemy1");
            PauseAI(enemy);
            enemy.EnemyState = BasicContextProvider.State.Alert; // speed 2, no aim
            enemy.Dodge();
            enemy.GetComponent<Animator>().ExitState("EvadeLeft");
            Assert.Equal(3f, enemy.navMeshAgent.speed);
            Assert.Equal(1f, enemy._aimController.weight);
            Assert.True(enemy._aimController.DoRotation);
        }

        [Fact]
        public void TheBossCannotBeShotWhileEvadingAndTakesDamageAfter()
        {
            // the boss level's boss, its AI paused, five metres west of the player
            var player = StartLevel(6);
            var boss = Object.FindObjectOfType<EnemyBossContextProvider>();
            boss.GetComponent<UtilityAIComponent>().Pause();
            boss.transform.position = player.transform.position + new Vector3(-5, 0, 0);
            var animator = boss.GetComponent<Animator>();
            void Shoot()
            {
                Engine.Run(30);
                player.CrosshairPosition = boss.position;
                Tap("Fire01");
            }

            animator.EnterState("EvadeBoss");
            Assert.False(boss.CanBeKilled());
            Shoot();
            Assert.Equal(3, boss.health);

            animator.ExitState("EvadeBoss");
            Assert.Equal(EnemyBossContextProvider.State.Attack, boss.EnemyState);
            Shoot();
            Assert.Equal(2, boss.health);
        }
    }
}
