/*
 * Holds three inspector-configured challenges, each with a kind, level time, kill time, kill count
 * and weapon type, alongside a check method that takes PlayerBaseStats.
 */
using DORSARA;
using UnityEngine;

namespace LevelBase
{
    public class LevelBaseChallenges : MonoBehaviour
    {
        /// <summary>
        /// Challenge and Type are private, so challenges are set only through the serialized
        /// fields.
        /// </summary>
        [System.Serializable]
        private class Challenge
        {
            public Type ChallengeType;

            public int LevelTime;
            public int KillTime;
            public int Kills;
            public WeaponItemData.Type WeaponType;
        }

        enum Type
        {
            KillEnemyThroughWindow,
            KillAmountOfEnemiesInTime,
            UseOnlyOneWeapon
        }


        [SerializeField]
        private Challenge _challenge01;
        [SerializeField]
        private Challenge _challenge02;
        [SerializeField]
        private Challenge _challenge03;

        public void CheckIfChallengeIsCompleted(PlayerBaseStats stats)
        {
            if(_challenge01.ChallengeType == Type.KillAmountOfEnemiesInTime)
            {
                
            }

        }
    }
}
