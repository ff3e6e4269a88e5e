// Stand-in for Unity's UnityEngine.Video (VideoPlayer, VideoClip) and UnityEngine.Playables
// (PlayableDirector, PlayableAsset, PlayableBinding, PlayState). Nothing is shown: a video plays for its
// length in unscaled time and a timeline for its duration in scaled time, then raise their end events.
// Host API (not Unity): new VideoClip(name, lengthSeconds); PlayableAsset.duration and outputs are settable.
using System;
using System.Collections.Generic;

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length { get; private set; }
        public VideoClip(string name, double length) { this.name = name; this.length = length; }
    }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        static readonly List<VideoPlayer> active = new List<VideoPlayer>();
        static VideoPlayer()
        {
            Engine.FrameStarted += Tick;
            Engine.Resetting += active.Clear;
        }

        bool m_Preparing;
        public VideoClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public bool isPrepared { get; private set; }
        public double time { get; set; }
        public double length => clip != null ? clip.length : 0.0;
        public bool playOnAwake { get; set; } = true;

        internal override void CoreEnable() { if (playOnAwake) Play(); }

        public event EventHandler loopPointReached;
        public event EventHandler prepareCompleted;

        void Track() { if (!active.Contains(this)) active.Add(this); }

        public void Prepare()
        {
            if (isPrepared) return;
            m_Preparing = true;
            Track();
        }

        public void Play()
        {
            if (!isPrepared) m_Preparing = true;
            isPlaying = true;
            isPaused = false;
            Track();
        }

        public void Stop() { isPlaying = false; isPaused = false; isPrepared = false; m_Preparing = false; time = 0.0; }

        static void Tick()
        {
            float dt = Time.unscaledDeltaTime;
            foreach (var v in active.ToArray())
            {
                if (v == null) { active.Remove(v); continue; }
                if (v.m_Preparing)
                {
                    v.m_Preparing = false;
                    v.isPrepared = true;
                    v.prepareCompleted?.Invoke(v);
                    continue;
                }
                if (!v.isPlaying) { if (!v.isPaused) active.Remove(v); continue; }
                v.time += dt;
                if (v.time >= v.length)
                {
                    v.isPlaying = false; v.time = v.length;
                    v.loopPointReached?.Invoke(v);
                }
            }
        }
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused = 0, Playing = 1 }

    public struct PlayableBinding
    {
        public Object sourceObject { get; set; }
    }

    public class PlayableAsset : ScriptableObject
    {
        public virtual double duration { get; set; }
        public virtual IEnumerable<PlayableBinding> outputs { get; set; } = new PlayableBinding[0];
    }

    public class PlayableDirector : Behaviour
    {
        static readonly List<PlayableDirector> playing = new List<PlayableDirector>();
        static PlayableDirector()
        {
            Engine.FrameStarted += Tick;
            Engine.Resetting += playing.Clear;
        }

        readonly Dictionary<Object, Object> bindings = new Dictionary<Object, Object>();
        public PlayableAsset playableAsset { get; set; }
        public PlayState state { get; private set; }
        public double time { get; set; }
        public double duration => playableAsset != null ? playableAsset.duration : 0.0;

        public event Action<PlayableDirector> stopped;

        /// <summary>
        /// Bindings are only stored here; nothing reads them, whereas Unity drives the bound
        /// objects from the timeline's tracks.
        /// </summary>
        public void SetGenericBinding(Object key, Object value) { if (key != null) bindings[key] = value; }

        public void Play()
        {
            state = PlayState.Playing;
            if (!playing.Contains(this)) playing.Add(this);
        }
        public void Stop()
        {
            bool was = playing.Remove(this);
            state = PlayState.Paused;
            time = 0.0;
            if (was) stopped?.Invoke(this);
        }

        static void Tick()
        {
            float dt = Time.deltaTime;
            foreach (var d in playing.ToArray())
            {
                if (d == null) { playing.Remove(d); continue; }
                if (d.state != PlayState.Playing) continue;
                d.time += dt;
                if (d.time >= d.duration) d.Stop();
            }
        }
    }
}
