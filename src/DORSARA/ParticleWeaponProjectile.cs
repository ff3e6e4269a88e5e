/*
 * Fires one tracer particle from this object toward a hit point.
 */
#region

using UnityEngine;

#endregion

namespace DORSARA
{
    public class ParticleWeaponProjectile : MonoBehaviour
    {
        public ParticleSystem ps;

        public void FireTracer(Vector3 hit)
        {
            ps.transform.LookAt(hit);
            ParticleSystem.MainModule main = ps.main;
            // Lifetime is distance divided by the constant start speed, so the particle dies at
            // the hit point: 30 units at speed 60 gives 0.5 s.
            float time = Vector3.Distance(transform.position, hit) / main.startSpeed.constant;
            main.startLifetime = new ParticleSystem.MinMaxCurve(time);

            ps.Emit(1);
        }
    }
}
