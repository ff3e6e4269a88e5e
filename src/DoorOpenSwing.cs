using BitStrap;
using UnityEngine;

/// <summary>
/// Animator-driven door. isOpen is only ever set true here, so each door opens once.
/// </summary>
public class DoorOpenSwing : MonoBehaviour {

	bool isOpen;
	public bool IsOpen {get {return isOpen;}}

	public Animator animator;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OpenInside ()
	{
		animator.SetTrigger("OpenInside");
		isOpen = true;
	}

	public void OpenOutside ()
	{
		animator.SetTrigger("OpenOutside");
		isOpen = true;
	}
}
