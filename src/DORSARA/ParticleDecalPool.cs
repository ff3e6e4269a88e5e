using UnityEngine;

namespace DORSARA
{
    /// <summary>
    /// Keeps the last MaxDecals particle hits as decals; once full, the oldest is reused.
    /// </summary>
    public class ParticleDecalPool : MonoBehaviour
    {
        public int MaxDecals = 100;
        public float DecalSizeMin = 0.5f;
        public float DecalSizeMax = 1.5f;

        private ParticleDecalData[] _particleData;
        private int _particleDecalDataIndex;

        private void Start()
        {
            _particleData = new ParticleDecalData[MaxDecals];
            for (int i = 0; i < MaxDecals; i++)
            {
                _particleData[i] = new ParticleDecalData();
            }
        }

        public void ParticleHit(ParticleCollisionEvent particleCollisionEvent)
        {
            if (_particleDecalDataIndex >= MaxDecals)
            {
                _particleDecalDataIndex = 0;
            }

            var decal = _particleData[_particleDecalDataIndex];
            decal.Position = particleCollisionEvent.intersection;
            decal.Rotation = Quaternion.LookRotation(particleCollisionEvent.normal).eulerAngles;
            decal.Size = Random.Range(DecalSizeMin, DecalSizeMax);
            _particleDecalDataIndex++;
        }
    }
}
