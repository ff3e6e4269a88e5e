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
