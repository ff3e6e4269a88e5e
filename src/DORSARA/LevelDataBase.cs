/*
 * Scene singleton that accumulates player level statistics and, at level end, copies each one into
 * the registered objectives of the matching kind. Awake keeps the first instance and destroys any
 * later one. Objectives join through RegisterDataType, and EndLevel visits them once in
 * registration order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DORSARA
{
    public class LevelDataBase : MonoBehaviour
    {
        public static LevelDataBase Instance = null;

        public float PlayerLevelTime = 0f;
        public float PlayerShootsFired = 0;

        public int PlayerTimesReloaded = 0;

        public int PlayerEnemiesKilledInAir = 0;

        /// <summary>
        /// EndLevel visits objectives in this list's order.
        /// </summary>
        public List<LevelObjectiveBase> LevelObjectiveBases = new List<LevelObjectiveBase>();

        public void RegisterDataType(LevelObjectiveBase data)
        {
            // There is no duplicate check, so an objective registered twice is updated twice.
            LevelObjectiveBases.Add(data);
        }

        void Awake()
        {
            // Unity's null comparison also treats a destroyed earlier instance as null, so a new
            // object can take over. A duplicate destroys its whole GameObject, not just this
            // component.
            if (Instance == null)
            {
                Instance = this;
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
            }
        }

        public void EndLevel()
        {
            // The type tests run in order and each match ends with continue, so an objective
            // receives at most one statistic. Objectives of other types keep their CurrentValue.
            // The int counters widen to accept assignment alongside the float statistics.
            foreach (var objective in LevelObjectiveBases)
            {
                if (objective is LevelObjectiveTime)
                {
                    objective.CurrentValue = PlayerLevelTime;
                    if (objective.IsObjectiveCompleted())
                    {
                    
                    }
                    continue;
                }

                if (objective is LevelObjectiveShootsFired)
                {
                    objective.CurrentValue = PlayerShootsFired;
                    if (objective.IsObjectiveCompleted())
                    {
                    
                    }
                    continue;
                }

                if (objective is LevelObjectiveTimesReloaded)
                {
                    objective.CurrentValue = PlayerTimesReloaded;
                    if (objective.IsObjectiveCompleted())
                    {
                    
                    }
                    continue;
                }

                if (objective is LevelObjectiveEnemiesKilledInAir)
                {
                    objective.CurrentValue = PlayerEnemiesKilledInAir;
                    if (objective.IsObjectiveCompleted())
                    {
                    
                    }
                    continue;
                }
            }  
        }
    }
}
