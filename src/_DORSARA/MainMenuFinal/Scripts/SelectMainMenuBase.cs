/*
 * Switches a menu on and off through camera priority and button state. Activate raises the virtual
 * camera to 100, enables every listed button and selects the remembered object. Deactivate drops
 * the camera to 10, disables the buttons and stores the object to select next time. RemoveFirst
 * and RemoveLast trim the list to match the buttons hidden by the main menu manager.
 */
using Cinemachine;
using DG.Tweening;
using Rewired;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace _DORSARA.MainMenuFinal.Scripts {
	public class SelectMainMenuBase : MonoBehaviour
	{
		[SerializeField]
		private CinemachineVirtualCamera _camera;
		[SerializeField]
		private List<Button> _buttons;

		[SerializeField]
		private GameObject _standardFirst;
		[SerializeField]
		private GameObject _firstSelected;

	

		public void RemoveLast()
		{
			_buttons.RemoveAt(_buttons.Count-1);
		}
		public void RemoveFirst()
		{
			_buttons.RemoveAt(0);
		}

		public void Activate()
		{

			_camera.Priority = 100;

			foreach (var item in _buttons)
			{
				item.interactable = true;
			}

			// A null remembered object, for example after Deactivate(null), falls back to the
			// standard first button.
			if (_firstSelected == null)
				_firstSelected = _standardFirst;

			EventSystem.current.SetSelectedGameObject(null);
			EventSystem.current.SetSelectedGameObject(_firstSelected);
		}

		public void Deactivate(GameObject last)
		{
			_camera.Priority = 10;
			_firstSelected = last;
			foreach (var item in _buttons)
			{
				item.interactable = false;
			}
		}

	}
}
