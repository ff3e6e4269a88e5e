/*
 * Keeps the main camera off while the weapon menu is up, focuses StartButton, and turns the camera
 * back on in StartLevel.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace _DORSARA.WeaponSelectScreenFinal.Scripts
{
    public class WeaponSelectionMenuFinalBase : MonoBehaviour
    {
        private EventSystem _eventSystem;
        public GameObject StartButton;
        private Camera _camera;

        void Awake()
        {
            _eventSystem = EventSystem.current;
            // The camera is cached here because Camera.main only finds enabled cameras, so once it
            // is disabled it could not be looked up again.
            _camera = Camera.main;
            if (_camera != null)
            {
                _camera.enabled = false;
            }
        }

        private void Start()
        {
            _eventSystem.SetSelectedGameObject(null);
            _eventSystem.SetSelectedGameObject(StartButton);
        }

        public void StartLevel()
        {
            if (_camera != null)
            {
                _camera.enabled = true;
            }
        }
    }
}
