/*
 * Opens a rigidbody door with a fixed torque about its up axis, positive for one side and negative
 * for the other. Callers refresh isOpen through checkIfOpen first.
 */
using BitStrap;
using UnityEngine;

namespace DORSARA
{
	public class DoorOpenerEnemy : MonoBehaviour
	{
		public DoorOpenerCollision inside;
		public DoorOpenerCollision outside;
		public Rigidbody rigidBody;
		public bool isOpen;
		public bool isSlide;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OpenInside()
	{
			rigidBody.AddTorque(transform.up * 10);
			isOpen = true;
	}

	public void OpenOutside()
	{
			rigidBody.AddTorque(transform.up * -10);
			isOpen = true;
	}

	public void checkIfOpen ()
	{
			// Reads the quaternion's y component, not an angle; for a pure yaw, a y of 0.5 is a 60
			// degree turn, so the door counts as open past 60 degrees either way.
			if (rigidBody.transform.localRotation.y > 0.5 || rigidBody.transform.localRotation.y < -0.5)
			{
				isOpen = true;
			} else
			{
				isOpen = false;
			}
	}
	}
}
