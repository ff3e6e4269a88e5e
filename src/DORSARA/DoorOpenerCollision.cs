using UnityEngine;
using BitStrap;

namespace DORSARA
{
	public class DoorOpenerCollision : MonoBehaviour {

		public DoorOpenerEnemy _mainDoor;
		public bool inside;
		

		// Use this for initialization
		void Start () {
		
		}
	
		// Update is called once per frame
		void Update () {
		
		}

		void OnTriggerEnter(Collider other)
		{

			// Refresh the open state from the door's rotation first, so a door that swung back
			// shut can be pushed again.
			_mainDoor.checkIfOpen();

			if (inside && !_mainDoor.isOpen)
			{
				_mainDoor.OpenInside();
			} 
			else if (!inside && !_mainDoor.isOpen)
			{
				_mainDoor.OpenOutside();
			}
		}
	}
}
