/*
 * Spins the object about its local x axis at _speed degrees per second.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour {

	[SerializeField]
	private float _speed;

	void Start ()
	{
	}

	void Update ()
	{
		transform.Rotate (_speed * Time.deltaTime, 0f, 0f);
	}
}
