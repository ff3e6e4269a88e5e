/*
 * Apex option scorer that gives each Vector3 option a uniform random score from 0 to MaxRandom,
 * ignoring the context and the option. With MaxRandom 0, every score is 0.
 */
using Apex;
using Apex.AI;
using Apex.Serialization;
using UnityEngine;

public class UnitRandomScore : OptionScorerBase<Vector3>
{
    [ApexSerialization, FriendlyName("Max Random", "Maximum random score")]
    public float MaxRandom;

    public override float Score(IAIContext context, Vector3 option)
    {
        #region INITIALIZATION
        float random = Random.Range(0f, MaxRandom);
        #endregion
        #region PROCESS

        #endregion
        return random;
    }
}
