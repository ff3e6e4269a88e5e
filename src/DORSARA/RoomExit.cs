/*
 * Holds an occupancy flag and two transforms marking the inside and outside of an exit, with no
 * behavior of its own.
 */
using UnityEngine;

namespace DORSARA
{
	public class RoomExit : MonoBehaviour {

		public bool IsOccupied {get;set;}

		public Transform outside;
		public Transform inside;

		void Start ()
		{
		
		}

		void Update ()
		{
		
		}
	}
}
