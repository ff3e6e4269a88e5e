// Stand-in for Unity's audio (AudioSource, AudioClip and UnityEngine.Audio.AudioMixer and its groups). Nothing
// sounds: a source plays for its clip's length in scaled time, then stops (or wraps when looping); mixers keep the
// values set on them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        static readonly List<AudioSource> playing = new List<AudioSource>();
        static AudioSource()
        {
            Engine.FrameStarted += Tick;
            Engine.Resetting += playing.Clear;
        }

        readonly List<float> oneShots = new List<float>();
        bool m_Playing, m_Paused;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        public float time { get; set; }
        public bool isPlaying => (m_Playing || oneShots.Count > 0) && !m_Paused;

        void Track() { if (!playing.Contains(this)) playing.Add(this); }
        internal override void CoreDisable() => Stop();

        public void Play()
        {
            time = 0f;
            m_Playing = clip != null;
            m_Paused = false;
            Track();
        }
        /// <summary>
        /// volumeScale is ignored here; in Unity it scales this one-shot's volume.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip == null) return;
            oneShots.Add(clip.length);
            Track();
        }
        public void Stop() { m_Playing = false; m_Paused = false; time = 0f; oneShots.Clear(); }

        static void Tick()
        {
            float dt = Time.deltaTime;
            foreach (var s in playing.ToArray())
            {
                if (s == null || (!s.m_Playing && s.oneShots.Count == 0)) { playing.Remove(s); continue; }
                if (s.m_Paused) continue;
                for (int i = s.oneShots.Count - 1; i >= 0; i--)
                    if ((s.oneShots[i] -= dt) <= 0f) s.oneShots.RemoveAt(i);
                if (!s.m_Playing) continue;
                float len = s.clip != null ? s.clip.length : 0f;
                s.time += dt;
                if (s.time >= len)
                {
                    if (s.loop && len > 0f) s.time %= len;
                    else { s.m_Playing = false; s.time = 0f; }
                }
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Any name is stored and gives true, while Unity returns false for a name that is not an
        /// exposed parameter.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
        /// <summary>
        /// Always one new group named by subPath, where Unity returns only the existing groups that
        /// match, possibly none.
        /// </summary>
        public AudioMixerGroup[] FindMatchingGroups(string subPath) => new[] { new AudioMixerGroup { audioMixer = this, name = subPath } };
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; internal set; }
    }
}
