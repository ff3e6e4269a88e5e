/*
 * Each frame, mouse input and the cursor follow the device used last. When a controller was used
 * last, the Rewired UI input module ignores the mouse and the cursor is hidden; any other value
 * enables both.
 */
using DORSARA;
using UnityEngine.EventSystems;
using Rewired.Integration.UnityUI;
using UnityEngine;

namespace _DORSARA.MainMenuFinal.Scripts {
	public class MousePointerHandleBase : MonoBehaviour {

		private void Start()
		{
			// From Start onward the cursor is confined to the game window.
			Cursor.lockState = CursorLockMode.None;

			//Limit the cursor to the area of the user's game view
			Cursor.lockState = CursorLockMode.Confined;

		}

		void Update () {
			if(GlobalGameEventsBase.Instance.LastUsedController == GlobalGameEventsBase.LastController.Controller)
			{
				EventSystem.current.GetComponent<RewiredStandaloneInputModule>().allowMouseInput = false;
				Cursor.visible = false;

			}else
			{
				EventSystem.current.GetComponent<RewiredStandaloneInputModule>().allowMouseInput = true;
				Cursor.visible = true;
			}
		}
	}
}
