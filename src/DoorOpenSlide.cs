using System.Collections;
using System.Collections.Generic;
using BitStrap;
using UnityEngine;

public class DoorOpenSlide : MonoBehaviour {

	public Animator _animatorLeft;
	public Animator _aniamtorRight;
	bool isOpen;
	bool isInsideTrigger;
	public float closeTimer = 5.0f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Both halves open only when closed. An entry while open marks the trigger occupied again,
	/// so a close timer pending from a leave does not shut the door.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (!isOpen)
		{
			isInsideTrigger = true;
			isOpen = true;
			_animatorLeft.SetTrigger("OpenLeft");
			_aniamtorRight.SetTrigger("OpenRight");
		} 
		if (isOpen)
		{
			isInsideTrigger = true;
		}
	}

	/// <summary>
	/// On leaving, closing is delayed by closeTimer seconds.
	/// </summary>
	void OnTriggerExit()
	{
		if (isOpen && isInsideTrigger)
		{
			StartCoroutine(CloseTimer());
			isInsideTrigger = false;
		}
	}

	void OnTriggerStay(Collider other)
	{
		

	}

	IEnumerator CloseTimer()
	{
		yield return new WaitForSeconds(closeTimer);
		// Closes only if isInsideTrigger is still false after the wait.
		if (!isInsideTrigger)
		{
			_animatorLeft.SetTrigger("CloseLeft");
			_aniamtorRight.SetTrigger("CloseRight");
			isOpen = false;
		}
	}
}
