using UnityEngine;

public class DebugCameraLevelMenu : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // Button 0 is the left mouse button, and 1 is the right.
        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log("Pressed Mouse Button");
        }

        if (Input.GetMouseButtonDown(1))
        {
            Debug.Log("Pressed Mouse Button");
        }
    }
}
