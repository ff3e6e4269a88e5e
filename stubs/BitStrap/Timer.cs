// Stand-in for BitStrap's Timer: its owner calls OnUpdate each frame; a started timer counts Time.deltaTime and, when
// length has passed, stops and calls onTimer.
using System;
using UnityEngine;

namespace BitStrap
{
    [Serializable]
    public class Timer
    {
        public float length = 1f;
        public SafeAction onTimer = new SafeAction();
        float counter = -1f;

        public Timer() { }
        public Timer(float length) { this.length = length; }

        public bool IsRunning => counter >= 0f;
        public float RemainingTime => IsRunning ? Mathf.Max(length - counter, 0f) : 0f;

        public void Start() => counter = 0f;
        public void Stop() => counter = -1f;

        public void OnUpdate()
        {
            if (!IsRunning) return;
            counter += Time.deltaTime;
            if (counter >= length)
            {
                Stop();
                onTimer.Call();
            }
        }
    }
}
