using UnityEngine;

/// <summary>
/// Marks a point of interest in the scene view with a cyan 0.5 sphere, a wire sphere and an icon,
/// drawn in local space so they follow the transform's rotation and scale.
/// </summary>
public class PointOfInterest : MonoBehaviour
{
    void DrawGizmo(bool selected)
    {
        Color c = Color.cyan;
        c.a = selected ? 0.3f : 0.1f;
        Gizmos.color = c;
        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.DrawSphere(Vector3.zero, 0.5f);
        c.a = selected ? 0.5f : 0.2f;
        Gizmos.color = c;
        Gizmos.DrawWireSphere(Vector3.zero, 0.5f);
        
    }

    public void OnDrawGizmos()
    {
        DrawGizmo(false);
        Gizmos.DrawIcon(transform.position, "/DORSARA/Gizmo_PointOfInterest.png", true);
    }

    public void OnDrawGizmosSelected()
    {
        DrawGizmo(true);
    }
}
