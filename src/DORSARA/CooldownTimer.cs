using UnityEngine;

namespace DORSARA
{
    /// <summary>
    /// A window in scaled time: the action may be done again once the window has passed.
    /// </summary>
    public class CooldownTimer
    {
        private float _readyTime;

        public CooldownTimer(float seconds)
        {
            UpdateActionTime(seconds);
        }

        public bool CanWeDoAction()
        {
            return Time.time >= _readyTime;
        }

        public void UpdateActionTime(float seconds)
        {
            _readyTime = Time.time + seconds;
        }
    }
}
