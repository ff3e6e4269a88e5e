using BitStrap;
using UnityEngine;

public class DoorOpenDetection : MonoBehaviour {

	public DoorOpenSwing doorSwing;
	public bool isInside;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Opens the linked swing door toward this trigger's side, but only while it is not already
	/// open.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (!doorSwing.IsOpen)
		{
			if (isInside)
			{
				doorSwing.OpenInside();
			}
			else if (!isInside)
			{
				doorSwing.OpenOutside();
			}
		}

	}
}
