/*
 * Process-wide singleton that holds session state: level numbers, score, level time, menu and
 * weapon choices, audio volumes in a nested Settings object, and pausing. The instance is created
 * by a static initializer and the constructor is private, so Instance is the only way in. Pausing
 * sets Time.timeScale to 0 or 1, which affects every time-scaled system in the game.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DORSARA
{
    public class GameManager
    {

        private static GameManager instance = new GameManager();

        private int _currentLevel;

        private int score;

        private List<BasicContextProvider> _enemies = new List<BasicContextProvider>();

        /// <summary>
        /// Plain holder for the music and effects volumes; values are stored as given, with no
        /// range check.
        /// </summary>
        public class Settings
        {
            private float volumeMusic;

            private float volumeSfx;

            public float VolumeMusic
            {
                get
                {
                    return volumeMusic;
                }
                set
                {
                    volumeMusic = value;
                }
            }

            public float VolumeSfx
            {
                get
                {
                    return volumeSfx;
                }
                set
                {
                    volumeSfx = value;
                }
            }
        }

        /// <summary>
        /// Level starts at 5 and is separate from CurrentLevel, which starts at 0.
        /// </summary>
        private int level = 5;
        private bool _firstPlayOnLevel = true;
        /// <summary>
        /// Created by the constructor; because it is public, callers can replace it.
        /// </summary>
        public Settings settings;

        private bool levelStarted;
        public bool isSlowMotionP1, isSlowMotionP2;

        private float _totalLevelTime;

        private bool _isGameStarted;

        private Menu _lastMenu;

        public WeaponItemData LastSelectedWeapon;
        public int LastSelectedWeaponButtonIndex;
        private bool _selectWeaponOnLevelLoad;

        GameManager()
        {
            settings = new Settings();
        }

        public Menu LastMenu
        {
            get { return _lastMenu; }
            set { _lastMenu = value; }
        }

        public bool isGameStarted
        {
            get { return _isGameStarted; }
            set { _isGameStarted = value; }
        }

        public bool SelectWeaponOnLevelLoad
        {
            get { return _selectWeaponOnLevelLoad; }
            set { _selectWeaponOnLevelLoad = value; }
        }

        public float TotalLevelTime
        {
            get { return _totalLevelTime; }
            set { _totalLevelTime = value; }
        }

        /// <summary>
        /// Always true, and there is no setter.
        /// </summary>
        public bool isCoop
        {
            get { return true;}
        }

        public static GameManager Instance
        {
            get
            {
                return instance;
            }
        }

        public int Level
        {
            get
            {
                return level;
            }
            set
            {
                level = value;
            }
        }

        public int Score
        {
            get
            {
                return score;
            }
            set
            {
                score = value;
            }
        }

        public int CurrentLevel
        {
            get
            {
                return _currentLevel;
            }
            set
            {
                _currentLevel = value;
            }
        }

        public void Pause(bool paused)
        {
            if (paused)
            {
                Debug.Log("Game is paused");
                Time.timeScale = 0f;
            }
            else
            {
                Debug.Log("Game is unpaused");
                // Unpausing restores 1, not any earlier scale such as a slow-motion value.
                Time.timeScale = 1f;

            }
        }

    }

}
