/*
 * Keeps one persistent record of the player's settings, progress, per-level round counters and
 * lifetime totals, and answers queries and trophy checks against it. On Awake it loads a saved
 * record or applies default settings and pushes both volumes to the audio mixer. While a level is
 * played, other code writes into the LevelStats entry picked by CurrentLevel through Stats. On
 * every scene load those round counters are added into the lifetime totals and then zeroed, which
 * is why trophy checks add the round value to the stored total. Trophy unlocks go through
 * _TrophyPs4Base, and SaveData hands the whole PlayerData to GlobalSaveSystemBase.
 */
using BitStrap;
using Rewired;
using System.Collections.Generic;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DORSARA;
using DORSARA.Data;

namespace DORSARA
{
    public class GlobalGameStatistics : MonoBehaviour
    {
        /// <summary>
        /// Points at the first copy that ran Awake; later copies leave it as it is.
        /// </summary>
        public static GlobalGameStatistics Instance;

        public LevelPlayerListBase LevelPlayerListBase;
        public AudioMixer audioMixerMusic;
        /// <summary>
        /// Index into both LevelPlayerListBase.LevelItemData and _playerData.LevelData; Stats and
        /// the scene-load fold both read the entry it selects.
        /// </summary>
        [HideInInspector] public int CurrentLevel;
        [HideInInspector] public bool DidWeUnlockALevel;
        [HideInInspector] public int LastLevelPlayed;
        [HideInInspector] public bool allEnemiesDead;
        /// <summary>
        /// The constructor argument only seeds SETTINGMusicVolume; LoadData replaces it with -12
        /// when no save exists, or swaps in the loaded record.
        /// </summary>
        [SerializeField] public PlayerData _playerData = new PlayerData(-50f);

        [HideInInspector] public bool ReturnToLevelMenu = true;
      
        /// <summary>
        /// Set in Start, so SetMenuLayout and SetGameLayout need Start to have run first.
        /// </summary>
        private Player _playerController;
        private float TotalLevelTime;

        /// <summary>
        /// Set true only when LoadData finds a save, and never cleared afterwards.
        /// </summary>
        private bool _hasLoadedSavedData = false;
        /// <summary>
        /// One flag per level 0 to 6, filled in as those levels are cleared and reset on death;
        /// CheckForAchievmentFirst needs all seven to be true.
        /// </summary>
        private List<bool> levelsClearedHardBoiled = new List<bool>(7);
        /// <summary>
        /// One flag per level 0 to 13, handled the same way and read by CheckForAchievmentSecond.
        /// </summary>
        private List<bool> levelsClearedHardBoiled2 = new List<bool>(14);

        /// <summary>
        /// The setter stores the value and also pushes it to the mixer's exposed "MusicVolume"
        /// parameter, so the saved value and what is heard stay the same; writing _playerData
        /// directly skips the mixer.
        /// </summary>
        public float GAMESETTINGMUSIC
        {
            get
            {
                return _playerData.SETTINGMusicVolume;
            }
            set
            {
                _playerData.SETTINGMusicVolume = value;
                audioMixerMusic.SetFloat("MusicVolume", value);
            }
        }
        /// <summary>
        /// Works like the music setting but drives the "SoundVolume" parameter.
        /// </summary>
        public float GAMESETTINGSound
        {
            get { return _playerData.SETTINGSoundVolume; }
            set
            {
                _playerData.SETTINGSoundVolume = value;
                audioMixerMusic.SetFloat("SoundVolume", value);
            }
        }
        /// <summary>
        /// Only stored; nothing here applies it to input.
        /// </summary>
        public float GAMESETTINGSensitivityController
        {
            get { return _playerData.SETTINGAimSensitivity; }
            set { _playerData.SETTINGAimSensitivity = value; }
        }

        public int PlayerGamePoints
        {
            get { return _playerData.PlayerGamePoints; }
            set { _playerData.PlayerGamePoints = value; }
        }

        /// <summary>
        /// Returns the array itself, so writes to its elements go straight into _playerData.
        /// </summary>
        public bool[] WeaponObjectIsLocked
        {
            get { return _playerData.WeaponObjectIsLocked; }
            set { _playerData.WeaponObjectIsLocked = value; }
        }

        //Per level

        public float GetCurrentLevelTime()
        {
            // Reads the level's time from the level list asset, not from the recorded LevelStats.
            return LevelPlayerListBase.LevelItemData[CurrentLevel].LevelTime;
        }

        /// <summary>
        /// Counters for one level. ResetRoundLevels zeroes the per-round fields on each scene load,
        /// while BestTime, TotalTime, TimesPlayed, TimesDied, TimesLevelRestarted, LevelCompleted
        /// and the three challenge flags carry over between visits.
        /// </summary>
        [System.Serializable]
        public class LevelStats
        {
            [HideInInspector] public int LevelIndex;
            public int TimesPlayed;
            public bool LevelCompleted;
            [HideInInspector] public int TimesCleared;
            [HideInInspector] public float TimeComplete; //TimeComplete in current round
            [HideInInspector] public float BestTime;
            [HideInInspector] public float TotalTime; //TotalTimeComplete include restarting a level
            [HideInInspector] public int TimesLevelRestarted;
            [HideInInspector] public int TimesDied;
            [HideInInspector] public float TimeSlowmotion;
            [HideInInspector] public int BulletsFired;
            [HideInInspector] public int BulletsMissed;
            [HideInInspector] public int EnemiesKilled;
            [HideInInspector] public int TimesReloadedWeapon;
            [HideInInspector] public int TimesWeaponDroped;
            [HideInInspector] public int WeaponUsed;
            [HideInInspector] public int TimesDived;
            [HideInInspector] public int DoorsShoot;
            [HideInInspector] public int WindowsShoot;
            public bool IsChallengeTimeComplete;
            public bool IsChallengeSlowMoComplete;
            public bool IsChallengeAimComplete;
        }
        //total stats
        [System.Serializable]
        public class PlayerData
        {
            public float SETTINGDifficulty;
            public float SETTINGAimSensitivity;
            public float SETTINGMusicVolume;
            public float SETTINGSoundVolume;
            public float SETTINGGammaBrightness;
            public bool DEBUG_Godmode;
            public bool HasSavedGame;
            public bool HasShowedTutorial01;
            public bool HasShowedTutorial02;
            public bool HasShowedTutorial03;
            public bool HasShowedTutorial04;
            public int LevelsUnlocked;
            public int PlayerGamePoints;
            /// <summary>
            /// Thirty-five slots indexed by level number; Stats, NewSaveData and
            /// TrophyCheckAllStars read every element as a LevelStats, so each slot has to hold
            /// one.
            /// </summary>
            public LevelStats[] LevelData = new LevelStats[35];
            public int GlobalTimesDied;
            public float GlobalTimeSlowmotion;
            public int GlobalBulletsFired;
            public int GlobalEnemiesKilled;
            public int GlobalTimesReloadedWeapon;
            public int GlobalTimesWeaponDroped;
            public int GlobalWeaponUsed;
            public int GlobalDoorsShoot;
            public int GlobalWindowsShoot;
            public int GlobalTimesDived;
            public float GlobalTotalGameTime;
            /// <summary>
            /// Twenty lock flags. Index 0 starts unlocked, 1 to 3 are treated as weapons and 4 to
            /// 19 as upgrades by the unlock and query methods below.
            /// </summary>
            public bool[] WeaponObjectIsLocked = new bool[] { false, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true };
            public WeaponUpgradeStatus WeaponUpgradeStatusPistol = new WeaponUpgradeStatus();
            public WeaponUpgradeStatus WeaponUpgradeStatusShotGun = new WeaponUpgradeStatus();
            public WeaponUpgradeStatus WeaponUpgradeStatusSMG = new WeaponUpgradeStatus();
            public WeaponUpgradeStatus WeaponUpgradeStatusRifle = new WeaponUpgradeStatus();
            public bool Trophy01Complete;
            public bool Trophy02Complete;
            public bool Trophy03Complete;
            public bool Trophy04Complete;
            public bool Trophy05Complete;
            public bool Trophy06Complete;
            public bool Trophy07Complete;
            public bool Trophy08Complete;
            public bool Trophy09Complete;
            public bool Trophy10Complete;
            public bool Trophy11Complete;
            public bool Trophy12Complete;
            public bool Trophy13Complete;
            public bool Trophy14Complete;
            public bool Trophy15Complete;
            public bool Trophy16Complete;
            public bool Trophy17Complete;
            public bool Trophy18Complete;
            public bool Trophy19Complete;
            public bool Trophy20Complete;

            /// <summary>
            /// Sets only the music volume; every other setting starts at its default until LoadData
            /// or the inspector fills it in.
            /// </summary>
            public PlayerData(float volume)
            {
                SETTINGMusicVolume = volume;
            }
        }
        /// <summary>
        /// Hooks the scene-load event so round stats are folded into totals whenever any scene
        /// loads; OnDisable removes the hook.
        /// </summary>
        private void OnEnable()
        {
            SceneManager.sceneLoaded += OnSceneLoaded;
        }
        /// <summary>
        /// Marks the level as won and records a new best time when it beats the old one.
        /// </summary>
        public void OnAllEnemiesKilled()
        {
            allEnemiesDead = true;
            // A BestTime under 1 counts as not yet set. For example, with BestTime 0 and
            // TimeComplete 42.5, BestTime becomes 42.5; a later run of 40 replaces it, while one
            // of 45 does not.
            if (Stats.TimeComplete < Stats.BestTime || Stats.BestTime < 1) { Stats.BestTime = Stats.TimeComplete; }
        }
        private void OnDisable()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }
        /// <summary>
        /// Uses whatever CurrentLevel holds when the new scene arrives, so it must still name the
        /// level just played, or another level's entry gets added and zeroed.
        /// </summary>
        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            // Must come before the reset; the other way round would add zeros and lose the round.
            AddStatsToGlobal();
            ResetRoundLevels();
        }
        /// <summary>
        /// Makes the first copy the shared Instance; a second copy is switched off instead of
        /// destroyed, and still loads the save into its own fields.
        /// </summary>
        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                enabled = false;
            }

            LoadData();
        }

        private void Start()
        {
            // Takes Rewired's player 0 as the only player whose controller maps get switched.
            _playerController = ReInput.players.GetPlayer(0);
            // The lists were built with capacity only and no items; filling them here gives them a
            // Count of 7 and 14, which AddLevelCleared needs before it can index them.
            levelsClearedHardBoiled.Clear();
            for (var i = 0; i < 7; i++) { levelsClearedHardBoiled.Add(false); }
            levelsClearedHardBoiled2.Clear();
            for (var i = 0; i < 14; i++) { levelsClearedHardBoiled2.Add(false); }
        }
        /// <summary>
        /// Reads and replaces the LevelStats slot for CurrentLevel; an index outside 0 to 34
        /// throws.
        /// </summary>
        public LevelStats Stats
        {
            get { return _playerData.LevelData[CurrentLevel]; }
            set { _playerData.LevelData[CurrentLevel] = value; }
        }

        [SerializeField] public GameObject TrophyPrefab;
        [SerializeField] public TrophyPS4Base _TrophyPs4Base;

        /// <summary>
        /// Sets the count to 34, the highest index in LevelData.
        /// </summary>
        public void UnlockAllLevels() { _playerData.LevelsUnlocked = 34; }
        public void DebugAddPoints() { _playerData.PlayerGamePoints = 200; }

        /// <summary>
        /// Clears the lock on indices 0 to 3 only; upgrades stay locked.
        /// </summary>
        public void UnlockAllWeapons()
        {
            for (int i = 0; i < 4; i++)
            {
                _playerData.WeaponObjectIsLocked[i] = false;
            }
        }

        /// <summary>
        /// Clears the lock on indices 4 to 19 and expects the array to hold at least 20 entries.
        /// </summary>
        public void UnlockAllUpgrades()
        {
            for (int i = 4; i < 20; i++)
            {
                _playerData.WeaponObjectIsLocked[i] = false;
            }
        }


        /// <summary>
        /// Switches off every controller map and then enables only the "Menu" category, so game
        /// actions stop answering in menus; SetGameLayout does the same with "Default".
        /// </summary>
        public void SetMenuLayout()
        {
            _playerController.controllers.maps.SetAllMapsEnabled(false);
            _playerController.controllers.maps.SetMapsEnabled(true, "Menu");
        }
        public void SetGameLayout()
        {
            _playerController.controllers.maps.SetAllMapsEnabled(false);
            _playerController.controllers.maps.SetMapsEnabled(true, "Default");
        }

        public bool IsWeaponLocked(int index)
        {
            return WeaponObjectIsLocked[index];
        }

        /// <summary>
        /// Compares the points with the cost only; index does not affect the result.
        /// </summary>
        public bool CanAffordWeapon(int index, int cost)
        {
            return PlayerGamePoints >= cost;
        }
        /// <summary>
        /// Adds this level's round counters into the lifetime totals. Round counters not named
        /// here, such as BulletsMissed and TimesReloadedWeapon, are zeroed by ResetRoundLevels
        /// without reaching any total.
        /// </summary>
        void AddStatsToGlobal()
        {
            _playerData.GlobalEnemiesKilled += Stats.EnemiesKilled;
            _playerData.GlobalTimeSlowmotion += Stats.TimeSlowmotion;
            _playerData.GlobalBulletsFired += Stats.BulletsFired;
            _playerData.GlobalTimesWeaponDroped += Stats.TimesWeaponDroped;
            _playerData.GlobalDoorsShoot += Stats.DoorsShoot;
            _playerData.GlobalWindowsShoot += Stats.WindowsShoot;
            _playerData.GlobalTimesDived += Stats.TimesDived;
            _playerData.GlobalTotalGameTime += Stats.TimeComplete;
            _playerData.GlobalWeaponUsed += Stats.WeaponUsed;
        }
        /// <summary>
        /// Zeroes only the per-round counters of the current level, so best time, completion and
        /// challenge flags survive the next scene load.
        /// </summary>
        void ResetRoundLevels()
        {
            Stats.TimesCleared = 0;
            Stats.TimeComplete = 0;
            Stats.TimeSlowmotion = 0;
            Stats.BulletsFired = 0;
            Stats.BulletsMissed = 0;
            Stats.EnemiesKilled = 0;
            Stats.TimesReloadedWeapon = 0;   
            Stats.TimesWeaponDroped = 0;
            Stats.WeaponUsed = 0;
            Stats.TimesDived = 0;
            Stats.DoorsShoot = 0;
            Stats.WindowsShoot = 0;
        }


        [Button]
        public void SaveData()
        {
            // The round is folded into the totals by the next scene load (OnSceneLoaded), not here,
            // so a save followed by a load adds it once.
            GlobalSaveSystemBase.Data = _playerData;
            GlobalSaveSystemBase.Save();
        }

       [Button]
        public void LoadData()
        {
            // GlobalSaveSystemBase.Load reports whether a save was found; when it was, the loaded
            // record is read from its Data.
            var hasLoaded = GlobalSaveSystemBase.Load();
            if (!hasLoaded)
            {
                // With no save, only these four settings get defaults, and every other field keeps
                // what the instance already held.
                _playerData.SETTINGAimSensitivity = 4f;
                _playerData.SETTINGMusicVolume = -12;
                _playerData.SETTINGSoundVolume = 1;
                _playerData.SETTINGGammaBrightness = 0.5f;

            }
            else
            {
                _hasLoadedSavedData = true;
                // Replaces the whole record, so anything changed before this call is dropped.
                _playerData = GlobalSaveSystemBase.Data;
            }
            // The volumes now held go on the mixer, as the options' sliders put them there.
            audioMixerMusic.SetFloat("MusicVolume", _playerData.SETTINGMusicVolume);
            audioMixerMusic.SetFloat("SoundVolume", _playerData.SETTINGSoundVolume);
        }

        /// <summary>
        /// Stored on the save system, not in _playerData.SETTINGDifficulty.
        /// </summary>
        public void SetDiffuculty(int diff)
        {
            GlobalSaveSystemBase.Diffuculty = diff;
        }
        public int GetDiffuculty()
        {
            return GlobalSaveSystemBase.Diffuculty;
        }

        public bool CheckIfSaveExist()
        {
            return GlobalSaveSystemBase.CheckIfSaveExist();
        }

        public bool CheckIfSaveExistWithInt(int save)
        {
            return GlobalSaveSystemBase.CheckIfSaveExistWithInt(save);
        }

        /// <summary>
        /// Wipes progress in memory but keeps the four player settings read below; nothing reaches
        /// storage until SaveData is called.
        /// </summary>
        public void NewSaveData()
        {
            var aimSensitivity = _playerData.SETTINGAimSensitivity;
            var musicVolume = _playerData.SETTINGMusicVolume;
            var soundVolume = _playerData.SETTINGSoundVolume;
            var gammaBrightness = _playerData.SETTINGGammaBrightness;

            // Difficulty is set to 1 instead of being kept like the other settings.
            _playerData.SETTINGDifficulty = 1;
            _playerData.HasShowedTutorial01 = false;
            _playerData.HasShowedTutorial02 = false;
            _playerData.HasShowedTutorial03 = false;
            _playerData.HasShowedTutorial04 = false;

            //level data
            foreach (var level in _playerData.LevelData)
            {
                // TimesPlayed and TimesLevelRestarted are not touched in this loop and keep their
                // values.
                level.LevelCompleted = false;
                level.TimesCleared = 0;
                level.TimeComplete = 0;
                level.BestTime = 0;
                level.TimesDied = 0;
                level.TimeSlowmotion = 0;
                level.BulletsFired = 0;
                level.BulletsMissed = 0;
                level.EnemiesKilled = 0;
                level.TimesReloadedWeapon = 0;
                level.TimesWeaponDroped = 0;
                level.WeaponUsed = 0;
                level.TimesDived = 0;
                level.DoorsShoot = 0;
                level.WindowsShoot = 0;
                level.TotalTime = 0;

                level.IsChallengeTimeComplete = false;
                level.IsChallengeSlowMoComplete = false;
                level.IsChallengeAimComplete = false;
            }
            //Weapons
            for (var i = 0; i < _playerData.WeaponObjectIsLocked.Length; i++)
            {
                // Locks every entry and then unlocks index 0 again, so the player starts with only
                // the first weapon. For example, with 20 entries, indices 1 to 19 end up locked.
                _playerData.WeaponObjectIsLocked[i] = true;
                if (i == 0) { _playerData.WeaponObjectIsLocked[i] = false; }
            }

            _playerData.LevelsUnlocked = 0;
            _playerData.PlayerGamePoints = 0;
            //Global stats
            _playerData.GlobalEnemiesKilled = 0;
            _playerData.GlobalTimeSlowmotion = 0;
            _playerData.GlobalBulletsFired = 0;
            _playerData.GlobalTimesWeaponDroped = 0;
            _playerData.GlobalDoorsShoot = 0;
            _playerData.GlobalWindowsShoot = 0;
            _playerData.GlobalTimesDived = 0;
            _playerData.GlobalTotalGameTime = 0;
            _playerData.GlobalTimesDived = 0;
            _playerData.GlobalWeaponUsed = 0;
            _playerData.GlobalTimesDied = 0;

            //Trophies that resets
            _playerData.Trophy01Complete = false;
            _playerData.Trophy02Complete = false;
            _playerData.Trophy03Complete = false;
            _playerData.Trophy04Complete = false;
            _playerData.Trophy05Complete = false;
            _playerData.Trophy06Complete = false;
            _playerData.Trophy07Complete = false;
            _playerData.Trophy08Complete = false;
            _playerData.Trophy09Complete = false;
            _playerData.Trophy10Complete = false;
            _playerData.Trophy11Complete = false;
            _playerData.Trophy12Complete = false;
            _playerData.Trophy13Complete = false;
            _playerData.Trophy14Complete = false;
            _playerData.Trophy15Complete = false;
            _playerData.Trophy16Complete = false;
            _playerData.Trophy17Complete = false;
            _playerData.Trophy18Complete = false;
            _playerData.Trophy19Complete = false;
            _playerData.Trophy20Complete = false;

            //Reset
            _playerData.LevelsUnlocked = 0;
            // Puts back the settings saved at the start, so the player's audio, aim and brightness
            // choices survive a new game.
            _playerData.SETTINGAimSensitivity = aimSensitivity;
            _playerData.SETTINGMusicVolume = musicVolume;
            _playerData.SETTINGSoundVolume = soundVolume;
            _playerData.SETTINGGammaBrightness = gammaBrightness;
            _playerData.PlayerGamePoints = 0;

        }

        public bool HasLoadedSavedData()
        {
            return _hasLoadedSavedData;
        }

        /// <summary>
        /// Unlocks the item and takes its cost from the points only when the points cover it. For
        /// example, 120 points and cost 100 unlock it and leave 20; 80 points return false and
        /// change nothing.
        /// </summary>
        public bool BuyWeapon(int index, int cost)
        {
            if (PlayerGamePoints >= cost)
            {
                _playerData.WeaponObjectIsLocked[index] = false;
                Instance.WeaponObjectIsLocked[index] = false;
                PlayerGamePoints -= cost;
                return true;
            }
            else { return false; }
        }
        /// <summary>
        /// Reads the current level's TimesDied, which the round reset leaves alone, so a single
        /// death on that level at any time blocks trophy 12.
        /// </summary>
        public void TrophyCheckFirstTryLevel()
        {
            if (Stats.TimesDied == 0) { _TrophyPs4Base.UnlockTrophy(12); }
            if (Stats.TimeSlowmotion == 0) { _TrophyPs4Base.UnlockTrophy(13); }
        }

        public void TrophyCheckAllChallenges()
        {
        }

        /// <summary>
        /// Adds the stored total to this round's count because the round is not folded in until the
        /// next scene load. The test is for exactly 50, so it only fires when called at that count.
        /// </summary>
        public void TrophyCheckWeaponPickedUp()
        {
            if ((_playerData.GlobalWeaponUsed + Stats.WeaponUsed) == 50) { _TrophyPs4Base.UnlockTrophy(11); }
        }

        /// <summary>
        /// Checks the total slow-motion time, stored plus this round, against 3600; the
        /// Trophy10Complete flag makes sure it unlocks only once.
        /// </summary>
        public void TrophyCheckSlowmotion()
        {
            if (_playerData.Trophy10Complete) { return; }
            if ((_playerData.GlobalTimeSlowmotion + Stats.TimeSlowmotion) > 3600)
            {
                _TrophyPs4Base.UnlockTrophy(10);
                _playerData.Trophy10Complete = true;
            }
        }


        /// <summary>
        /// Unlocks trophy 4 when exactly one of weapons 1 to 3 is unlocked; none, two or three
        /// unlocked do not match any branch.
        /// </summary>
        public void TrophyCheckFirstweapon()
        {
            if (!_playerData.WeaponObjectIsLocked[1] && _playerData.WeaponObjectIsLocked[2] && _playerData.WeaponObjectIsLocked[3]) { _TrophyPs4Base.UnlockTrophy(4); }
            else if (_playerData.WeaponObjectIsLocked[1] && !_playerData.WeaponObjectIsLocked[2] && _playerData.WeaponObjectIsLocked[3]) { _TrophyPs4Base.UnlockTrophy(4); }
            else if (_playerData.WeaponObjectIsLocked[1] && _playerData.WeaponObjectIsLocked[2] && !_playerData.WeaponObjectIsLocked[3]) { _TrophyPs4Base.UnlockTrophy(4); }
        }


        /// <summary>
        /// Trophy 17 needs all three challenges done on every level except the skipped indices.
        /// </summary>
        public void TrophyCheckAllStars()
        {
            var isAllChallenges = true;
            var isCompletedAllLevels = true;
            for (int i = 0; i < _playerData.LevelData.Length; i++)
            {
                var level = _playerData.LevelData[i];
                // Indices 6, 13, 20, 27 and 34, every seventh level, are left out of both checks.
                if (i == 6 || i == 13 || i == 20 || i == 27 || i == 34) { continue; }
                if (!level.IsChallengeAimComplete) { isAllChallenges = false; }
                if (!level.IsChallengeSlowMoComplete) { isAllChallenges = false; }
                if (!level.IsChallengeTimeComplete) { isAllChallenges = false; }
                if (!level.LevelCompleted) { isCompletedAllLevels = false; }
            }
            if (isAllChallenges) { _TrophyPs4Base.UnlockTrophy(17); }
        }
        /// <summary>
        /// True when any entry past index 0 is unlocked, which counts upgrade entries 4 to 19 as
        /// well as weapons 1 to 3.
        /// </summary>
        public bool IsAnyWeaponUnlocked()
        {
            var isAnyWeaponUnlocked = false;
            for (int i = 0; i < _playerData.WeaponObjectIsLocked.Length; i++)
            {
                var weaponLocked = _playerData.WeaponObjectIsLocked[i];
                if (!weaponLocked && i > 0) { isAnyWeaponUnlocked = true; }
            }
            return isAnyWeaponUnlocked;
        }
        /// <summary>
        /// True only when an entry from index 4 up is unlocked.
        /// </summary>
        public bool IsAnyUpgradesUnlocked()
        {
            var isAnyUpgradesUnlocked = false;
            for (int i = 0; i < _playerData.WeaponObjectIsLocked.Length; i++)
            {
                var weaponLocked = _playerData.WeaponObjectIsLocked[i];
                if (!weaponLocked && i > 3) { isAnyUpgradesUnlocked = true; }
            }
            return isAnyUpgradesUnlocked;
        }

        /// <summary>
        /// Trophy 18 needs every entry in the array unlocked, index 0 included.
        /// </summary>
        public  void TrophyCheckWeaponsAndUpgrades()
        {
            var isAnyWeaponNotUnlocked = false;

            foreach (var weaponLocked in _playerData.WeaponObjectIsLocked)
            {
                if (weaponLocked) { isAnyWeaponNotUnlocked = true; }
            }

            if (!isAnyWeaponNotUnlocked) { _TrophyPs4Base.UnlockTrophy(18); }
        }

        /// <summary>
        /// Tests the combined kill count for exact values, so each step fires only when a call
        /// lands on that number. For example, 99 stored kills plus 1 this round gives 100 and
        /// unlocks trophy 6.
        /// </summary>
        public void TrophyCheckTotalEnemiesKilled()
        {
            if ((_playerData.GlobalEnemiesKilled + Stats.EnemiesKilled) == 1) { _TrophyPs4Base.UnlockTrophy(1); }
            else if ((_playerData.GlobalEnemiesKilled + Stats.EnemiesKilled) == 100) { _TrophyPs4Base.UnlockTrophy(6); }
            else if ((_playerData.GlobalEnemiesKilled + Stats.EnemiesKilled) == 1000) { _TrophyPs4Base.UnlockTrophy(9); }
            else if ((_playerData.GlobalEnemiesKilled + Stats.EnemiesKilled) == 10000) { _TrophyPs4Base.UnlockTrophy(15); }

        }

        /// <summary>
        /// Fires only when stored plus round door hits are exactly 25.
        /// </summary>
        public void TrophyCheckDoorsDestroyed()
        {
            if ((_playerData.GlobalDoorsShoot + Stats.DoorsShoot) == 25) { _TrophyPs4Base.UnlockTrophy(5); }
        }
       /// <summary>
       /// Clears both no-death chapter lists first, then checks whether the stored death total is
       /// exactly 250.
       /// </summary>
       public void TrophyCheckTotalDeath()
        {
            PlayerDied();
            if (_playerData.GlobalTimesDied == 250) { _TrophyPs4Base.UnlockTrophy(7); }
        }

        /// <summary>
        /// Trophies 14 and 16 are granted only while the stored death total is zero; every other
        /// index unlocks at once. The names and description arguments are not used.
        /// </summary>
        public void UnlockTrophy(string names, string description, int index)
        {
            if (index == 14)
            {
                if (_playerData.GlobalTimesDied == 0) { _TrophyPs4Base.UnlockTrophy(index); }
            }
            else if (index == 16)
            {
                if (_playerData.GlobalTimesDied == 0) { _TrophyPs4Base.UnlockTrophy(index); }
            }
            else
            {
                _TrophyPs4Base.UnlockTrophy(index);
            }

        }

        [Button]
        public void ShowDebugStats()
        {
        }


        /// <summary>
        /// Refills both lists with false, so any death undoes all cleared-level progress toward the
        /// two chapter trophies.
        /// </summary>
        public void PlayerDied()
        {
            levelsClearedHardBoiled.Clear();
            for (var i = 0; i < 7; i++) { levelsClearedHardBoiled.Add(false); }
            levelsClearedHardBoiled2.Clear();
            for (var i = 0; i < 14; i++) { levelsClearedHardBoiled2.Add(false); }
        }
        /// <summary>
        /// Unlocks trophy 14 once all seven entries for levels 0 to 6 are true. It does not check
        /// the death total the way UnlockTrophy does.
        /// </summary>
        public void CheckForAchievmentFirst()
        {
            bool allCleared = true;
            foreach (bool item in levelsClearedHardBoiled)
            {
                if (item == false) { allCleared = false; }
            }
            if (allCleared)
            {
                Debug.Log("CLEARED FIRST CHAPTER WITHOUT DYING");
                _TrophyPs4Base.UnlockTrophy(14);

            }
        }
        /// <summary>
        /// Same test over the fourteen entries for levels 0 to 13, unlocking trophy 16.
        /// </summary>
        public void CheckForAchievmentSecond()
        {
            bool allCleared = true;
            foreach (bool item in levelsClearedHardBoiled2)
            {
                if (item == false) { allCleared = false; }
            }
            if (allCleared)
            {
                Debug.Log("CLEARED SECOND CHAPTER WITHOUT DYING");
                _TrophyPs4Base.UnlockTrophy(16);
            }
        }
        /// <summary>
        /// Levels 0 to 6 count toward both chapter lists and levels 7 to 13 only toward the second;
        /// any other number is ignored. The lists must already be filled by Start or PlayerDied, or
        /// indexing them throws.
        /// </summary>
        public void AddLevelCleared(int levelNumber)
        {
            if (levelNumber == 0) { levelsClearedHardBoiled[0] = true; levelsClearedHardBoiled2[0] = true; }
            else if (levelNumber == 1) { levelsClearedHardBoiled[1] = true; levelsClearedHardBoiled2[1] = true; }
            else if (levelNumber == 2) { levelsClearedHardBoiled[2] = true; levelsClearedHardBoiled2[2] = true; }
            else if (levelNumber == 3) { levelsClearedHardBoiled[3] = true; levelsClearedHardBoiled2[3] = true; }
            else if (levelNumber == 4) { levelsClearedHardBoiled[4] = true; levelsClearedHardBoiled2[4] = true; }
            else if (levelNumber == 5) { levelsClearedHardBoiled[5] = true; levelsClearedHardBoiled2[5] = true; }
            else if (levelNumber == 6) { levelsClearedHardBoiled[6] = true; levelsClearedHardBoiled2[6] = true; }
            else if (levelNumber == 7) { levelsClearedHardBoiled2[7] = true; }
            else if (levelNumber == 8) { levelsClearedHardBoiled2[8] = true; }
            else if (levelNumber == 9) { levelsClearedHardBoiled2[9] = true; }
            else if (levelNumber == 10) { levelsClearedHardBoiled2[10] = true; }
            else if (levelNumber == 11) { levelsClearedHardBoiled2[11] = true; }
            else if (levelNumber == 12) { levelsClearedHardBoiled2[12] = true; }
            else if (levelNumber == 13) { levelsClearedHardBoiled2[13] = true; }
        }
    }
}
