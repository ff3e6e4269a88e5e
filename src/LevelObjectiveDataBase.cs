/*
 * Asset describing one level objective: its texts, a current value, a limit, a score and which
 * comparison kind the objective uses.
 */
using UnityEngine;

[CreateAssetMenu()]
public class LevelObjectiveDataBase : ScriptableObject
{
    public enum Type
    {
        UnderFloat,
        OverFloat,
        UnderInt,
        OverInt,
        UnderTimer
    }

    public string ObjectiveDescription;
    public string ObjectictiveValueDescription;

    public float CurrentValue;
    public float ValueLimit;

    public int Score;

    public Type ObjectiveType;
}
