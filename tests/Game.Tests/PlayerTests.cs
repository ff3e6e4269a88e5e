/*
 * Tests of the player's own parts, each starting the first level through StartLevel with the
 * pistol and god mode on. The player is placed by setting its transform directly, or by
 * StepIntoView for an enemy, and actions go through the Tap and FireAt input helpers. The checks
 * read state that the components keep: the enemy's isAlive, the weapon object held,
 * Input.Vibrations, the sprites and alphas of the controller UI, the player's state and TimeScale.
 * The last test starts in the InterRoom scene instead, with every scene registered.
 */
using System.Linq;
using _DORSARA.LevelSelectMenuFinal.Scripts;
using DORSARA;
using Example;
using Rewired;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The player's own parts in a level: the punch, weapon pickups, the controller UI and rumble, and the dive
    // that must not bring a dead player back.
    public class PlayerTests : GameTest
    {
        [Fact]
        public void FiringAnEmptyClipPunchesAndKillsOnlyAnEnemyInReach()
        {
            var player = StartLevel();
            // An empty clip turns Fire01 into a punch.
            player.WeaponMain.Clip = 0;
            var enemy = Enemy("Enemy3");
            FireAt(enemy.transform.position);
            Engine.Run(30);
            // The first punch is thrown from the start position, out of reach, so the enemy
            // survives.
            Assert.True(enemy.isAlive);

            // One unit in front of the enemy along -z puts it within the punch's reach.
            player.transform.position = enemy.transform.position + new Vector3(0, 0, -1);
            FireAt(enemy.transform.position);
            Engine.Run(30);
            Assert.False(enemy.isAlive);
            Assert.Equal(2, GlobalEnemyManager.Instance.EnemiesAlive);
        }

        [Fact]
        public void UsePicksUpTheLevelsWeaponAndADeadEnemysDroppedOneWhichThenReloadsAsThePlayers()
        {
            var player = StartLevel();
            var pistol = player.WeaponMain;
            player.transform.position = PlayerExtras.LevelPickup;
            Tap("Use");
            Assert.Equal(WeaponItemData.Type.Rifle, player.WeaponMain.WeaponItemData.WeaponType);
            // The pistol dropped for the level's rifle is no longer marked as picked up.
            Assert.False(pistol.IsPickedUp);

            var enemy = Enemy("Enemy2");
            StepIntoView(enemy);
            Engine.Run(30);
            FireAt(enemy.transform.position);
            Engine.Run(60);
            Assert.False(enemy.isAlive);
            // The player is moved onto the dropped weapon's position with its height removed by
            // OnlyXZ.
            player.transform.position = enemy.Weapon.transform.position.OnlyXZ();
            Tap("Use");
            // Assert.Same requires the enemy's very weapon object, not just a weapon of the same
            // type.
            Assert.Same(enemy.Weapon, player.WeaponMain);
            // now the player's: with no ammo in reserve a reload leaves the clip as it is
            FireAt(enemy.transform.position);
            // The clip is read after a shot so that it is below full; a reload with nothing in
            // reserve must leave it unchanged.
            var clip = player.WeaponMain.Clip;
            Tap("Reload");
            Assert.Equal(clip, player.WeaponMain.Clip);
        }

        [Fact]
        public void AGamepadShowsTheControllerIconsAndGlyphsAndRumblesOnAShotAndTheMouseTakesThemBack()
        {
            var player = StartLevel();
            // The last active controller is set to a gamepad, and one frame lets the UI and the
            // glyphs react.
            ReInput.SetLastActiveController(ControllerType.Joystick);
            Engine.Step();
            FireAt(player.transform.position + new Vector3(0, 0, -5));
            // One rumble entry after the gamepad shot.
            Assert.Single(Input.Vibrations);
            Assert.All(Object.FindObjectsOfType<ImageSwitchDisplayMouse>(), i => Assert.Equal(1f, i._controller.alpha));
            Tap("Options");
            var glyph = Object.FindObjectsOfType<ChangeControllerGlyphBase>().First();
            // The expected sprite is the gamepad glyph that GlobalGameEventsBase returns for the
            // glyph's type.
            var pad = GlobalGameEventsBase.Instance.GetJoystickGlyphWindows(glyph.Type);
            Assert.Same(pad, glyph.BaseImage.sprite);
            Assert.Equal(1f, glyph.BaseImage.color.a);

            // Switching back to the mouse must swap the sprite and hide the image, which has an
            // alpha of 0.
            ReInput.SetLastActiveController(ControllerType.Mouse);
            Engine.Step();
            Assert.NotSame(pad, glyph.BaseImage.sprite);
            Assert.Equal(0f, glyph.BaseImage.color.a);
            Tap("Options");
            FireAt(player.transform.position + new Vector3(0, 0, -5));
            // Still a single entry: the shot made with the mouse active adds no rumble.
            Assert.Single(Input.Vibrations);
            Assert.All(Object.FindObjectsOfType<ImageSwitchDisplayMouse>(), i => Assert.Equal(1f, i._mouse.alpha));
        }

        [Fact]
        public void ADiveAfterDeathLeavesThePlayerDead()
        {
            var player = StartLevel();
            // The death event is raised directly rather than through damage, since god mode is on.
            player.Events.EventOnDied(player.transform.position);
            // A dive is then attempted westward, and after 60 frames the state must still be Dead.
            Input.SetAxis("MoveX", -1f);
            Tap("Fire02");
            Engine.Run(60);
            Assert.Equal(PlayerBase.State.Dead, player.PlayerState);
        }

        [Fact]
        public void ADiveInSlowMotionGoesOnceAlongTheStickAndReleasingSlowMotionEndsAtNormalSpeed()
        {
            var player = StartLevel();
            // Slow motion is held for 20 frames before the dive starts.
            Input.Press("SlowMotion");
            Engine.Run(20);
            Input.SetAxis("MoveX", -1f);
            Tap("Fire02");
            Input.SetAxis("MoveX", 0f);
            Engine.Run(60);
            // the press's dive runs straight west; the release starts no second one toward a scanned cover
            Assert.True(player.transform.position.x < -1f, "at " + player.transform.position);
            // The z coordinate must match the start to two decimals, which shows the dive ran
            // along x only.
            Assert.Equal(LevelScenes.PlayerStart.z, player.transform.position.z, 2);

            Input.Release("SlowMotion");
            Engine.Run(60);
            // After slow motion is released, 60 frames must bring the player's TimeScale back to
            // 1.
            Assert.Equal(1f, player.TimeScale);
        }

        [Fact]
        public void UseAtTheInterRoomsExitLeavesWithTheCharacterAlsoInReach()
        {
            Scenes.RegisterAll();
            // The inter-room scene is started directly, with every scene registered, so the exit
            // can load the main menu.
            Scenes.StartAt(InterRoom.Name);
            Engine.Run(60); // the intro timeline hands the player control
            Tap("Use");
            Click("ContinueConversation"); // the talk's end opens the way on
            // the character stands by the exit; back in the scene after the exit, its collider follows the exit's in the overlap
            var character = GameObject.Find("Character");
            character.transform.position = InterRoom.ExitPosition + new Vector3(1.2f, 0, -0.5f);
            // Toggling the object off and on after the move makes it leave the physics scene and
            // enter it again at the new position.
            character.SetActive(false);
            character.SetActive(true);
            // The player stands 0.6 units east and 0.8 units south of the exit, close to both the
            // exit and the character, which is 1.2 units east and 0.5 units south of the exit.
            Player.transform.position = InterRoom.ExitPosition + new Vector3(0.6f, 0, -0.8f);
            Tap("Use");
            Engine.Run(2);
            // Two frames after Use, the main menu must be the active scene: the exit wins over the
            // character.
            Assert.Equal(Scenes.MainMenu, Scene);
        }
    }
}
