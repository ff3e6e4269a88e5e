using UnityEngine;

/// <summary>
/// Has empty Start and Update methods and holds no behaviour.
/// </summary>
public class DetectEntity : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
               
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
