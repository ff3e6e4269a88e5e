/*
 * Copies the main camera's field of view onto this object's camera every frame, so both keep the
 * same zoom.
 */
using UnityEngine;

namespace DORSARA
{
    public class CameraFovSync : MonoBehaviour
    {
        private Camera _thisCamera;

        private Camera _mainCamera;

        void Start()
        {
            _thisCamera = GetComponent<Camera>();

            _mainCamera = Camera.main;
        }


        void Update()
        {
            _thisCamera.fieldOfView = _mainCamera.fieldOfView;
        }

    }

}
