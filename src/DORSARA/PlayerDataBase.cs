/*
 * Collects level statistics from the PlayerDataTypeBase components that register with it. On
 * LevelEnd, it stops each one from updating and copies the time, shots fired, reloads and in-air
 * kills into LevelDataBase.Instance. It then calls EndLevel there.
 */
using UnityEngine;
using System.Collections.Generic;


namespace DORSARA
{
    public class PlayerDataBase : MonoBehaviour
    {
        private List<PlayerDataTypeBase> _playerDataType = new List<PlayerDataTypeBase>();

        public void RegisterDataType(PlayerDataTypeBase data)
        {
            _playerDataType.Add(data);
        }

        public void SendDataToGlobal()
        {
            LevelDataBase.Instance.EndLevel();
        }

        [BitStrap.ButtonAttribute]
        public void LevelEnd()
        {

            foreach (PlayerDataTypeBase data in _playerDataType)
            {
                data.DoUpdate = false;
                // Each value is read through GetComponent on the data's GameObject, which returns
                // the first component of that type found there. Registered types not listed here
                // only have their updating stopped.
                if (data is PlayerDataTypeLevelTime)
                {
                    LevelDataBase.Instance.PlayerLevelTime = data.GetComponent<PlayerDataTypeLevelTime>().TimeToClearLevel;
                }
                else
                 if (data is PlayerDataTypeShootsFired)
                {
                    LevelDataBase.Instance.PlayerShootsFired = data.GetComponent<PlayerDataTypeShootsFired>().ShootsFired;
                }
                else
                 if (data is PlayerDataTypeTimeReloaded)
                {
                    LevelDataBase.Instance.PlayerTimesReloaded = data.GetComponent<PlayerDataTypeTimeReloaded>().TimesReloaded;
                }
                else
                 if (data is PlayerDataTypeEnemiesKilledInAir)
                {
                    LevelDataBase.Instance.PlayerEnemiesKilledInAir = data.GetComponent<PlayerDataTypeEnemiesKilledInAir>().EnemiesKilledInAir;
                }
            }
            // Called after the loop, once every registered value has been copied.
            SendDataToGlobal();

        }

    }
}
