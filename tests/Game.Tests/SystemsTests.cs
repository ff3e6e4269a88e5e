/*
 * Level tests of systems that act through global engine state. Rewired's last active controller
 * sets cursor visibility and lock, slow motion writes Time.timeScale and the weight of a chromatic
 * PostProcessVolume, and the death screen fades its own volume. The other tests cover a push that
 * waits in real seconds while time is stopped, and reloads gated by the animator state. Volumes
 * finds volumes by name prefix, so Single also fails the test when none or several match.
 * Engine.Run and Step advance frames between input and the asserts.
 */
using System.Linq;
using DORSARA;
using Example;
using Rewired;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using Xunit;

namespace Game.Tests
{
    // The system jobs inside a level built by example/: the last active controller, slow motion and its
    // post-processing volume, the death screen, WaitForRealSeconds under pause, and reload.
    public class SystemsTests : GameTest
    {
        static PostProcessVolume[] Volumes(string name) =>
            Object.FindObjectsOfType<PostProcessVolume>().Where(v => v.name.StartsWith(name)).ToArray();

        // ---- Rewired: the last active controller ----

        [Fact]
        public void AJoystickAsLastActiveControllerHidesTheCursorAndTheMouseShowsItAgainOnTheSelectScreen()
        {
            LoadLevel();
            ReInput.SetLastActiveController(ControllerType.Joystick);
            // One step lets the global events script pick up the new controller on its update.
            Engine.Step();
            Assert.Equal(GlobalGameEventsBase.LastController.Controller, GlobalGameEventsBase.Instance.LastUsedController);
            Assert.False(Cursor.visible);
            Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

            ReInput.SetLastActiveController(ControllerType.Mouse);
            Engine.Step();
            Assert.Equal(GlobalGameEventsBase.LastController.MouseKeyBoard, GlobalGameEventsBase.Instance.LastUsedController);
            Assert.True(Cursor.visible);
            // The mouse brings the cursor back, confined to the window rather than free.
            Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
        }

        // ---- slow motion and post-processing ----

        [Fact]
        public void HoldingSlowMotionDrivesTheTimeScaleAndTheChromaticVolumeAndReleasingReturnsToOne()
        {
            LoadLevel();
            var player = Pick("Pistol");
            // Compared to three decimals because the time scale eases toward its target.
            Assert.Equal(1f, Time.timeScale, 3);
            var chromatic = Volumes("Chromatic").Single();

            Input.Press("SlowMotion");
            Engine.Run(120);
            // After 120 held frames the scale is below 0.5 and equals the player's TimeScale. The
            // chromatic weight mirrors it: scale 0.3 gives weight 0.7.
            Assert.True(Time.timeScale < 0.5f, "time scale " + Time.timeScale);
            Assert.Equal(player.TimeScale, Time.timeScale);
            Assert.Equal(1f - player.TimeScale, chromatic.weight, 3);

            Input.Release("SlowMotion");
            // Sixty frames after release the scale is back to 1 and the chromatic weight to 0.
            Engine.Run(60);
            Assert.Equal(1f, Time.timeScale, 3);
            Assert.Equal(0f, chromatic.weight, 3);
        }

        [Fact]
        public void HoldingSlowMotionOnTheWeaponSelectScreenLeavesTimeAlone()
        {
            LoadLevel();
            Input.Press("SlowMotion");
            Engine.Run(30);
            // While the weapon select is up the player is frozen and the slow motion input changes
            // nothing.
            Assert.Equal(PlayerBase.State.Freeze, Player.PlayerState);
            Assert.Equal(1f, Time.timeScale);
        }

        // ---- death screen ----

        [Fact]
        public void AnEnemyBulletThatKillsThePlayerBringsTheDeathScreenInRealTime()
        {
            LoadLevel();
            // Godmode is turned off so enemy bullets can kill.
            Stats._playerData.DEBUG_Godmode = false;
            var player = Pick("Pistol", 1);
            StepIntoView(0);
            // Capped at 1200 steps so a player who never dies fails the assert instead of hanging.
            for (int i = 0; i < 1200 && player.PlayerState != PlayerBase.State.Dead; i++) Engine.Step();
            Assert.Equal(PlayerBase.State.Dead, player.PlayerState);
            Engine.Step();
            // One frame after death, game time runs at 0.05.
            Assert.Equal(0.05f, Time.timeScale, 3);

            var death = Volumes("PostFxDeath").Single();
            Engine.Run(30);
            // Thirty frames in, the death fade is partway and the restart menu is not shown yet.
            Assert.True(death.weight > 0f && death.weight < 1f, "weight " + death.weight);
            Assert.Null(Object.FindObjectOfType<LevelRestartMenuBase>());
            // The fade advances while game time is slowed. It reaches full weight by 130 frames,
            // and only then does the restart menu appear.
            Engine.Run(100);
            Assert.Equal(1f, death.weight);
            Assert.NotNull(Object.FindObjectOfType<LevelRestartMenuBase>());
        }

        // ---- WaitForRealSeconds ----

        [Fact]
        public void AnEnemyShotJustBeforePausingIsStillPushedWhileTimeIsStopped()
        {
            LoadLevel();
            var player = Pick("Pistol");
            StepIntoView(0);
            var enemies = Object.FindObjectsOfType<BasicContextProvider>().ToList();
            Engine.Run(30);
            FireAt(GameObject.Find("Enemy1").transform.position);
            // The single enemy no longer alive is the one just shot.
            var body = enemies.Single(e => !e.isAlive)._Rigidbody;
            Tap("Options");
            Assert.Equal(0f, Time.timeScale);
            // Pausing right after the shot catches the body before its push.
            Assert.True(body.velocity.magnitude < 1f, "velocity " + body.velocity); // not pushed yet: the limp body only falls
            Engine.Run(10);
            Assert.Equal(0f, Time.timeScale);
            // Ten frames with the time scale still 0 produce the push, so its delay counts real
            // seconds, not scaled time.
            Assert.True(body.velocity.magnitude > 10f, "velocity " + body.velocity);
        }

        // ---- player: reload ----

        [Fact]
        public void ReloadRefillsTheClipAndLastsUntilTheAnimatorLeavesTheReloadState()
        {
            LoadLevel();
            // Sets the InfinteAmmo entry of the lock table before picking, since the clip counts
            // below depend on shots spending rounds.
            Stats._playerData.WeaponObjectIsLocked[(int)Mods.InfinteAmmo] = false;
            var player = Pick("Pistol");
            Engine.Run(30);
            FireAt(player.transform.position + new Vector3(10, 0, 0));
            var weapon = player.WeaponMain;
            Assert.Equal(weapon.ClipSize - 1, weapon.Clip);

            Tap("Reload");
            // The clip refills at once on the tap, and a shot during the reload leaves it full.
            Assert.Equal(weapon.ClipSize, weapon.Clip);
            Assert.True(player.IsReloading);
            Engine.Run(30);
            FireAt(player.transform.position + new Vector3(10, 0, 0));
            Assert.Equal(weapon.ClipSize, weapon.Clip);

            // Forcing the animator out of the reload state ends IsReloading, after which a shot
            // spends one round again.
            player.GetComponent<Animator>().ExitState(weapon.AnimReloadString);
            Assert.False(player.IsReloading);
            Engine.Run(30);
            FireAt(player.transform.position + new Vector3(10, 0, 0));
            Assert.Equal(weapon.ClipSize - 1, weapon.Clip);
        }
    }
}
