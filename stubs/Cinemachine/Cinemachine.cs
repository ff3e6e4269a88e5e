// Stand-in for Cinemachine: virtual cameras, their body/noise components and target groups hold the values set; the brain
// on the camera puts it, each LateUpdate, where the live virtual camera (highest priority, the latest of equals) stands:
// a framing transposer places its camera m_CameraDistance back from the follow target (a target group's weighted centre),
// plainly (no damping, no lens: the camera keeps its own); the camera takes its place and rotation, moved by the live
// camera's noise: each of the profile's position layers a wave on the camera's own axes, its amplitude times the gain.
using System;
using UnityEngine;

namespace Cinemachine
{
    [Serializable]
    public struct LensSettings
    {
        public float FieldOfView;
    }

    public abstract class CinemachineVirtualCameraBase : MonoBehaviour
    {
        public int m_Priority = 10;
        public int Priority { get => m_Priority; set => m_Priority = value; }
    }

    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase
    {
        public Transform m_Follow;
        public LensSettings m_Lens = new LensSettings { FieldOfView = 40f };
        public Transform LookAt { get; set; }
        public Transform Follow { get => m_Follow; set => m_Follow = value; }

        public T AddCinemachineComponent<T>() where T : CinemachineComponentBase => gameObject.AddComponent<T>();

        internal void Frame()
        {
            var body = GetComponent<CinemachineFramingTransposer>();
            if (body == null || m_Follow == null) return;
            var group = m_Follow.GetComponent<CinemachineTargetGroup>();
            var target = group != null ? group.Centre() : m_Follow.position;
            transform.position = target - transform.forward * body.m_CameraDistance;
        }
    }

    public class CinemachineBrain : MonoBehaviour
    {
        void LateUpdate()
        {
            CinemachineVirtualCamera live = null;
            foreach (var v in FindObjectsOfType<CinemachineVirtualCamera>())
                if (v.enabled && (live == null || v.Priority >= live.Priority)) live = v;
            if (live == null) return;
            live.Frame();
            var noise = live.GetComponent<CinemachineBasicMultiChannelPerlin>();
            transform.position = live.transform.position + (noise != null ? live.transform.rotation * noise.Offset(Time.time) : Vector3.zero);
            transform.rotation = live.transform.rotation;
        }
    }

    public abstract class CinemachineComponentBase : MonoBehaviour { }

    public class CinemachineFramingTransposer : CinemachineComponentBase
    {
        public enum FramingMode { HorizontalAndVertical, None }
        public enum AdjustmentMode { ZoomOnly }

        public float m_XDamping = 1f;
        public float m_YDamping = 1f;
        public float m_ZDamping = 1f;
        public float m_CameraDistance = 10f;
        public FramingMode m_GroupFramingMode = FramingMode.HorizontalAndVertical;
        public AdjustmentMode m_AdjustmentMode = AdjustmentMode.ZoomOnly;
        public float m_MinimumFOV = 3f;
        public float m_MaximumFOV = 60f;
    }

    public class CinemachineBasicMultiChannelPerlin : CinemachineComponentBase
    {
        public NoiseSettings m_NoiseProfile;
        public float m_AmplitudeGain = 1f;

        // the camera's offset at this time, in its own axes
        internal Vector3 Offset(float time)
        {
            var offset = Vector3.zero;
            if (m_NoiseProfile == null) return offset;
            foreach (var layer in m_NoiseProfile.PositionNoise)
                offset += new Vector3(Wave(layer.X, time), Wave(layer.Y, time), Wave(layer.Z, time));
            return offset * m_AmplitudeGain;
        }

        static float Wave(NoiseSettings.NoiseParams p, float time) => p.Amplitude * Mathf.Sin(2f * Mathf.PI * p.Frequency * time);
    }

    public class NoiseSettings : ScriptableObject
    {
        [Serializable]
        public struct NoiseParams
        {
            public float Frequency;
            public float Amplitude;
        }

        [Serializable]
        public struct TransformNoiseParams
        {
            public NoiseParams X, Y, Z;
        }

        public TransformNoiseParams[] PositionNoise = new TransformNoiseParams[0];
    }

    public class CinemachineTargetGroup : MonoBehaviour
    {
        [Serializable]
        public struct Target
        {
            public Transform target;
            public float weight;
            public float radius;
        }

        public Target[] m_Targets = new Target[0];

        // the group's transform sits at the weighted centre of its targets
        internal Vector3 Centre()
        {
            Vector3 sum = Vector3.zero;
            float weights = 0f;
            foreach (var t in m_Targets)
                if (t.target != null && t.weight > 0f) { sum += t.target.position * t.weight; weights += t.weight; }
            if (weights > 0f) transform.position = sum / weights;
            return transform.position;
        }
    }
}
