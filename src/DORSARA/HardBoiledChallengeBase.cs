/*
 * Tracks which levels were cleared in two fixed sets of flags, one of seven levels and one of
 * thirteen, and reports whether every flag in a set is true. AddLevelCleared marks levels,
 * PlayerDied resets both sets to all false, and the two check methods each test one set.
 */
namespace DORSARA {
    using System.Collections.Generic;
    using BitStrap;
    using UnityEngine;

    public class HardBoiledChallengeBase : MonoBehaviour {
        //==========================
        // Private
        //==========================
        List<bool> levelsClearedHardBoiled = new List<bool>(new bool[7]);

        List<bool> levelsClearedHardBoiled2 = new List<bool>(new bool[13]);
        //==========================
        
        public void PlayerDied() {
            // The lists are rebuilt at their original sizes after clearing. If they were only
            // cleared, the indexers in AddLevelCleared would throw ArgumentOutOfRangeException,
            // and the checks would return true on the empty lists.
            levelsClearedHardBoiled.Clear();
            levelsClearedHardBoiled2.Clear();
            levelsClearedHardBoiled = new List<bool>(new bool[7]);
            levelsClearedHardBoiled2 = new List<bool>(new bool[13]);
        }

        public bool CheckForAchievmentFirst() {
            bool CompleteAchievment = true;
            foreach (var levelCleared in levelsClearedHardBoiled) {
                // Starts from true and ANDs in each flag, so a single false gives false; [true,
                // true, false] yields false.
                CompleteAchievment &= levelCleared;
            }

            return CompleteAchievment;
        }

        public bool CheckForAchievmentSecond() {
            bool CompleteAchievment = true;
            foreach (var levelCleared in levelsClearedHardBoiled2) {
                CompleteAchievment &= levelCleared;
            }

            return CompleteAchievment;
        }

        /// <summary>
        /// Levels 0 to 6 mark both sets, levels 7 to 12 mark only the thirteen-flag set, and any
        /// other number changes nothing; AddLevelCleared(3) sets index 3 in both lists.
        /// </summary>
        public void AddLevelCleared(int levelNumber) {
            if (levelNumber == 0) {
                levelsClearedHardBoiled[0] = true;
                levelsClearedHardBoiled2[0] = true;
            }
            if (levelNumber == 1) {
                levelsClearedHardBoiled[1] = true;
                levelsClearedHardBoiled2[1] = true;
            }
            if (levelNumber == 2) {
                levelsClearedHardBoiled[2] = true;
                levelsClearedHardBoiled2[2] = true;
            }
            if (levelNumber == 3) {
                levelsClearedHardBoiled[3] = true;
                levelsClearedHardBoiled2[3] = true;
            }
            if (levelNumber == 4) {
                levelsClearedHardBoiled[4] = true;
                levelsClearedHardBoiled2[4] = true;
            }
            if (levelNumber == 5) {
                levelsClearedHardBoiled[5] = true;
                levelsClearedHardBoiled2[5] = true;
            }
            if (levelNumber == 6) {
                levelsClearedHardBoiled[6] = true;
                levelsClearedHardBoiled2[6] = true;
            }
            if (levelNumber == 7)
            {
                levelsClearedHardBoiled2[7] = true;
            }
            if (levelNumber == 8) {
                levelsClearedHardBoiled2[8] = true;
            }
            if (levelNumber == 9) {
                levelsClearedHardBoiled2[9] = true;
            }
            if (levelNumber == 10) {
                levelsClearedHardBoiled2[10] = true;
            }
            if (levelNumber == 11) {
                levelsClearedHardBoiled2[11] = true;
            }
            if (levelNumber == 12) {
                levelsClearedHardBoiled2[12] = true;
            }
        }
    }
}
