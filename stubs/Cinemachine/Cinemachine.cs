// Stand-in for Cinemachine: virtual cameras, their body/noise components and target groups hold the values set; nothing moves a camera.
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
        public Transform m_LookAt;
        public Transform m_Follow;
        public LensSettings m_Lens = new LensSettings { FieldOfView = 40f };
        public Transform LookAt { get => m_LookAt; set => m_LookAt = value; }
        public Transform Follow { get => m_Follow; set => m_Follow = value; }

        public T AddCinemachineComponent<T>() where T : CinemachineComponentBase => gameObject.AddComponent<T>();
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
    }

    public class NoiseSettings : ScriptableObject { }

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
    }
}
