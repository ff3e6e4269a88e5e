using UnityEngine;

/// <summary>
/// Waits in unscaled time, so it still ends while Time.timeScale is 0.
/// </summary>
public class WaitForRealSeconds : CustomYieldInstruction
{
    private readonly float _endTime;

    public WaitForRealSeconds(float seconds)
    {
        _endTime = Time.realtimeSinceStartup + seconds;
    }

    public override bool keepWaiting
    {
        get { return Time.realtimeSinceStartup < _endTime; }
    }
}
