/*
 * Drives scenes built by example/ through the GameTest helpers and checks the shared state they
 * leave: Time.timeScale, Stats points and lock flags, DialogueManager's conversation state and the
 * current Scene. Each test first sets its starting scene, either with LoadLevel and a points
 * budget or with Scenes.RegisterAll and StartAt. It then alternates input (Click, Tap, Input axes)
 * with Engine.Run or Step, so the scene scripts get frames to react before the asserts. Whether a
 * dialog is showing is read from its CanvasGroup alpha through Alpha, not from the object's active
 * flag.
 */
using DORSARA;
using Example;
using InventoryBase;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    // The scene pieces example/ builds for the scripts: the pause menu's buttons, the weapon-select dialogs and
    // upgrade buttons, the bar conversation scene and the room between levels.
    public class SceneJobsTests : GameTest
    {
        /// <summary>
        /// Treats alpha 1 as shown and 0 as hidden. GameObject.Find only returns active objects, so
        /// the dialog objects stay active while hidden and are faded only through the CanvasGroup.
        /// </summary>
        static float Alpha(string dialog) => GameObject.Find(dialog).GetComponent<WeaponItemUnlockConfirmBase>().CanvasGroup.alpha;

        [Fact]
        public void ThePauseMenusResumeButtonResumesAndItsExitButtonLoadsTheMenu()
        {
            LoadLevel(points: 0);
            Click("Pistol");
            // Runs frames after picking the weapon so the level is in play before Options opens
            // the pause menu.
            Engine.Run(90);
            Tap("Options");
            Assert.Equal(0f, Time.timeScale);
            // The menu must put EventSystem selection on Resume as it opens, not leave it empty.
            Assert.Equal("Resume", UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name);
            Click("Resume");
            // One frame is enough for Resume to take effect: the pause menu object is gone and
            // time runs at scale 1 again.
            Engine.Step();
            Assert.Equal(PlayerBase.State.Alive, Player.PlayerState);
            Assert.Equal(1f, Time.timeScale);
            Assert.Null(Object.FindObjectOfType<PauseMenuFinalBase>());

            Tap("Options");
            Click("ExitToMenu");
            // Two frames let the menu scene load; time scale 1 there shows the pause's zero scale
            // is not carried into the menu.
            Engine.Run(2);
            Assert.Equal(Scenes.MainMenu, Scene);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void ALockedWeaponIsRefusedWithTooFewPointsAndUnlockedThroughTheConfirmDialog()
        {
            LoadLevel(points: 1);
            // The cost is read first so the leftover can be predicted: with cost + 50 points,
            // unlocking must leave exactly 50.
            var shotgun = GameData.Shotgun.UnlockCost;
            Click("Shotgun");
            Assert.Equal(1f, Alpha("NotEnoughPoints"));
            Assert.False(Commands.Click("UnlockYes")); // the hidden confirm dialog is not interactable
            Click("NotEnoughPointsOk");
            Assert.Equal(0f, Alpha("NotEnoughPoints"));
            // Slot 1 of the lock table is the one the confirmed unlock below clears, and the
            // refused attempt spends no points.
            Assert.True(Stats.IsWeaponLocked(1));
            Assert.Equal(1, Stats.PlayerGamePoints);

            Stats.PlayerGamePoints = shotgun + 50;
            Click("Shotgun");
            Assert.Equal(1f, Alpha("UnlockConfirm"));
            Click("UnlockYes");
            Assert.False(Stats.IsWeaponLocked(1));
            Assert.Equal(50, Stats.PlayerGamePoints);
            Assert.Equal(0f, Alpha("UnlockConfirm"));

            // A second click on the now unlocked weapon picks it instead of opening the confirm
            // dialog.
            Click("Shotgun");
            Engine.Run(90);
            Assert.Equal("Shotgun", Player.WeaponMain.WeaponItemData.ItemName);
        }

        [Fact]
        public void AnUpgradeSlotButtonBuysThatUpgradeAtItsSlotsCost()
        {
            // One point covers the clip-size slot but not the fire-rate slot. Fire rate shows
            // NotEnoughPoints, while clip size is bought and leaves 1 - 1 = 0 points.
            LoadLevel(points: 1);
            Click("PistolUpgrades");
            Click("PistolFirerate");
            Assert.Equal(1f, Alpha("NotEnoughPoints"));
            Click("NotEnoughPointsOk");
            // Upgrades share the weapon lock table, indexed by the WeaponItemData.Upgrade value
            // cast to int.
            Assert.True(Stats.IsWeaponLocked((int)WeaponItemData.Upgrade.PistolFirerate));

            Click("PistolClipsize");
            Click("UpgradeYes");
            Assert.False(Stats.IsWeaponLocked((int)WeaponItemData.Upgrade.PistolClipsize));
            Assert.Equal(0, Stats.PlayerGamePoints);
            Click("PistolUpgradeBack");
            Click("Pistol");
            Engine.Run(90);
            // The bought upgrade reaches the spawned weapon, whose clip starts at the upgraded
            // size.
            Assert.Equal(GameData.Pistol.ClipSizeUpgraded, Player.WeaponMain.Clip);
        }

        [Fact]
        public void TheBarConversationStartsForTheLevelAndItsEndLoadsTheLevelSelect()
        {
            Scenes.RegisterAll();
            Scenes.StartAt("BarConversations");
            Engine.Run(2);
            // Started directly, before CurrentLevel is set, the scene starts no conversation.
            Assert.False(DialogueManager.isConversationActive);

            Stats.CurrentLevel = 4;
            SceneManager.LoadScene("BarConversations");
            Engine.Run(2);
            Assert.True(DialogueManager.isConversationActive);
            // The conversation title is built from the level plus one: CurrentLevel 4 gives "Bar
            // Level5".
            Assert.Equal("Bar Level5", DialogueManager.lastConversationStarted);

            DialogueManager.StopConversation();
            // The scene stays up for at least 60 frames after the conversation ends, and it has
            // loaded the menu by 160 frames. ReturnToLevelMenu is set so the menu opens on level
            // select.
            Engine.Run(60);
            Assert.Equal("BarConversations", Scene);
            Engine.Run(100);
            Assert.Equal(Scenes.MainMenu, Scene);
            Assert.True(Stats.ReturnToLevelMenu);
        }

        [Fact]
        public void InTheInterRoomUseStartsTheTalkItsEndFreesThePlayerAndOpensTheWayOn()
        {
            Scenes.RegisterAll();
            Scenes.StartAt(InterRoom.Name);
            GameManager.Instance.SelectWeaponOnLevelLoad = true; // as after a level
            Stats.CurrentLevel = 1;
            Engine.Step();
            Stats.SetMenuLayout();   // as the level end screen leaves the input
            Engine.Run(60); // the intro timeline hands the player control
            Assert.Equal(PlayerBase.State.Alive, Player.PlayerState);
            var dialogue = Object.FindObjectOfType<DialogueBase>();
            // The exit is the first object that DialogueBase enables when the talk ends.
            var exit = dialogue._EnableGameObjects.GameObjects[0]; // the exit, inactive until the talk ends
            Assert.False(exit.activeSelf);

            Tap("Use");
            Assert.True(DialogueManager.isConversationActive);
            Assert.Equal("InterRoom01", DialogueManager.lastConversationStarted);
            Assert.Equal(PlayerBase.State.Freeze, Player.PlayerState);
            // The prompt canvas is hidden while the conversation runs.
            Assert.Equal(0f, dialogue.promtCanvas.alpha);

            Click("ContinueConversation");
            Assert.False(DialogueManager.isConversationActive);
            Assert.True(exit.activeSelf);
            Assert.Equal(PlayerBase.State.Alive, Player.PlayerState);
            // A second Use after the talk starts no new conversation and does not freeze the
            // player again.
            Tap("Use");
            Assert.False(DialogueManager.isConversationActive);
            Assert.Equal(PlayerBase.State.Alive, Player.PlayerState);

            Input.SetAxis("MoveY", 1);   // the player walks to the exit
            // The walk is capped at 600 steps so a blocked path ends the loop rather than hanging;
            // the Use at the exit then loads the menu.
            for (int i = 0; i < 600 && Player.transform.position.z < InterRoom.ExitPosition.z; i++) Engine.Step();
            Input.SetAxis("MoveY", 0);
            Tap("Use");
            Engine.Run(2);
            Assert.Equal(Scenes.MainMenu, Scene);
        }
    }
}
