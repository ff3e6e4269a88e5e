// Stand-in for Unity's ParticleSystem (Play/Emit, isPlaying, main module), ParticleCollisionEvent
// and ParticlePhysicsExtensions. No particles exist: playing sets a flag, and nothing collides, so there are no
// collision events.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constant { get; set; }
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public MinMaxCurve startSpeed { get => system.m_StartSpeed; set => system.m_StartSpeed = value; }
            public MinMaxCurve startLifetime { get => system.m_StartLifetime; set => system.m_StartLifetime = value; }
        }

        MinMaxCurve m_StartSpeed = 5f, m_StartLifetime = 5f;
        public MainModule main => new MainModule(this);
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play ignores withChildren and only sets the flag, and Emit does nothing; in Unity Play
        /// also starts child systems and Emit spawns count particles.
        /// </summary>
        public void Play(bool withChildren = true) => isPlaying = true;
        public void Emit(int count) { }
    }

    public struct ParticleCollisionEvent
    {
        public Vector3 intersection { get; internal set; }
    }

    public static class ParticlePhysicsExtensions
    {
        public static int GetCollisionEvents(this ParticleSystem ps, GameObject go, List<ParticleCollisionEvent> collisionEvents)
        {
            collisionEvents.Clear();
            return 0;
        }
    }
}
