using UnityEngine;

[ExecuteInEditMode]
public class FPSCap : MonoBehaviour
{
    [Tooltip("Sets The Target Frame Rate In The Scene")]
    public int TargetFPS = 60;

    // Start is called before the first frame update
    void Start()
    {
        Application.targetFrameRate = TargetFPS;
    }

    // Update is called once per frame
    void Update()
    {
        // Reapplied every frame so inspector edits to TargetFPS take effect immediately.
        Application.targetFrameRate = TargetFPS;
    }
}
