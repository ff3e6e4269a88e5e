/*
 * Every test starts from FreshProcess on the main menu with BackButton clicked, and most then open
 * the options panel and wait 60 frames. Each setting is checked where it takes effect: the music
 * mixer's MusicVolume, PlayerPrefs, the player in the next level, or the points. The pause-menu
 * tests go through ChangeInPauseMenuThenContinue. That helper saves on Easy through the level's
 * restart, calls FreshProcess again and continues the Easy save into the level, so what the test
 * reads has come back from disk.
 */
using DORSARA;
using Example;
using Rewired.UI.ControlMapper;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    // The options panel's settings and debug section (in the main menu and the pause menu), purchases on the
    // weapon-select screen, and the new game's overwrite dialog.
    public class MenuOptionsTests : GameTest
    {
        public MenuOptionsTests()
        {
            FreshProcess(Scenes.MainMenu);
            Click("BackButton");
        }

        static void OpenOptions()
        {
            Click("OptionsButton");
            // The 60 frames let the panel finish opening before any of its controls is clicked or
            // set.
            Engine.Run(60);
        }

        // On Easy, a level paused, the pause menu's options panel opened and one change made, then Restart (the level's
        // load saves it) and a new run that continues the Easy save into the level.
        static void ChangeInPauseMenuThenContinue(System.Action change)
        {
            // Easy is set before the level loads, so the save written on Restart belongs to Easy,
            // which is the save ContinueEasyButton later loads.
            Stats.SetDiffuculty(1);
            LoadLevel();
            Pick("Pistol");
            // The Options tap opens the pause menu; the click that follows opens its options
            // panel.
            Tap("Options");
            Click("Options");
            change();
            Click("Restart");
            Engine.Run(2);
            // After this call nothing from the first run is held in memory, so the check that
            // follows can only pass if the change reached the saved file.
            FreshProcess(Scenes.MainMenu);
            Click("BackButton");
            Click("ContinueButton");
            Click("ContinueEasyButton");
            // The continued game has made the statistics singleton exist, so OpenLevel loads the
            // level the way the level select does.
            LoadLevel();
        }

        [Fact]
        public void AMusicVolumeSetInThePauseMenuIsSavedAndAfterContinueInANewRunTheLevelsMixerHasIt()
        {
            ChangeInPauseMenuThenContinue(() => Assert.True(Commands.Set("MusicSlider", "-30")));
            Stats.audioMixerMusic.GetFloat("MusicVolume", out var music);
            // The tuple compares the stored setting and the mixer's value in one assertion: both
            // must be -30.
            Assert.Equal((-30f, -30f), (Stats.GAMESETTINGMUSIC, music));
        }

        [Fact]
        public void TheDebugPointsSetInThePauseMenuAreSavedAndReadBackAfterContinueInANewRun()
        {
            ChangeInPauseMenuThenContinue(() => Click("UnlockAllWeaponsButton"));
            // The debug button leaves 200 points; the rifle purchase below also starts from that
            // value.
            Assert.Equal(200, Stats.PlayerGamePoints);
        }

        [Fact]
        public void TheMouseModeChosenInTheOptionsIsStoredAndTheNextLevelsPlayerWakesWithIt()
        {
            OpenOptions();
            Assert.True(Commands.Set("MouseModeDropdown", "2"));
            Assert.Equal(2, PlayerPrefs.GetInt("MouseMode"));
            // The level's scene is loaded directly, so the player created in it reads the mode
            // from PlayerPrefs on its own.
            SceneManager.LoadScene(GameData.Levels.LevelItemData[0].Scene);
            Assert.True(Player.IsHardwareMouse);
        }

        [Fact]
        public void TheSavedMusicVolumeReachesTheMixerWhenTheMenuStartsAndItsSliderChangesBoth()
        {
            Assert.True(Stats.audioMixerMusic.GetFloat("MusicVolume", out var music));
            // Before any slider is touched and with no save written, the mixer already holds -12
            // once the menu has started.
            Assert.Equal(-12f, music);
            OpenOptions();
            Assert.True(Commands.Set("MusicSlider", "-30"));
            Stats.audioMixerMusic.GetFloat("MusicVolume", out music);
            Assert.Equal((-30f, -30f), (Stats.GAMESETTINGMUSIC, music));
        }

        [Fact]
        public void ControlsOpenTheMapperOverThePanelAndItsCloseGivesThePanelBack()
        {
            OpenOptions();
            Click("ControlsButton");
            var mapper = Object.FindObjectOfType<ControlMapper>();
            Assert.True(mapper.isOpen);
            // With the mapper open, the panel's back button cannot be clicked, so Commands.Click
            // returns false instead of failing the test.
            Assert.False(Commands.Click("OptionsBackButton"));
            Click("ControlMapperCloseButton");
            Assert.False(mapper.isOpen);
            // Once the mapper is closed the back button works again; Click asserts that it does.
            Click("OptionsBackButton");
        }

        [Fact]
        public void WithTheDebugPointsAndUpgradesARifleIsBoughtEquippedWithItsReserveAndFired()
        {
            OpenOptions();
            Click("UnlockAllWeaponsButton");
            Click("UnlockAllUpgradesButton");
            LoadLevel();
            Click("Rifle");
            Click("UnlockYes");
            // The purchase takes the rifle's unlock cost straight from the 200 debug points.
            Assert.Equal(200 - GameData.Rifle.UnlockCost, Stats.PlayerGamePoints);
            var rifle = Pick("Rifle").WeaponMain;
            Assert.Equal("Rifle", rifle.WeaponItemData.ItemName);
            // Ammo equal to the upgraded clip size shows the reserve that the rifle's reload
            // upgrade grants.
            Assert.Equal(GameData.Rifle.ClipSizeUpgraded, rifle.Ammo); // the rifle's reload (upgrade 19) gives a reserve
            Tap("Fire01");
            Assert.Equal(GameData.Rifle.ClipSizeUpgraded - 1, rifle.Clip);
        }

        [Fact]
        public void NoOnTheOverwriteKeepsTheCurrentDifficultysDataAndYesStartsOverInTheSaveAtTheLevelsLoad()
        {
            // A Normal save with five levels unlocked is written, then Easy is made current with
            // two levels held only in memory.
            Stats.SetDiffuculty(2);
            Stats._playerData.LevelsUnlocked = 5;
            Stats.SaveData();
            Stats.SetDiffuculty(1);
            Stats._playerData.LevelsUnlocked = 2;
            Click("NewGameButton");
            Click("NewNormalButton");
            Click("OverwriteNoButton");
            // No leaves the difficulty and the in-memory data as they were: Easy with two levels.
            Assert.Equal((1, 2), (Stats.GetDiffuculty(), Stats._playerData.LevelsUnlocked));

            Click("NewGameButton");
            Click("NewNormalButton");
            Click("OverwriteYesButton");
            LoadLevel();
            // Yes resets the data; loading the level writes the save, and reading it back gives
            // zero levels unlocked.
            Assert.True(GlobalSaveSystemBase.Load());
            Assert.Equal(0, GlobalSaveSystemBase.Data.LevelsUnlocked);
        }
    }
}
