/*
 * Marks a patrol point in the scene view with a magenta 0.35 sphere, a wire sphere and an icon.
 * They are drawn in local space and become more opaque while selected.
 */
using UnityEngine;


public class PatrolPoints : MonoBehaviour
{
    void DrawGizmo(bool selected)
    {
        Color c = Color.magenta;
        c.a = selected ? 0.3f : 0.1f;
        Gizmos.color = c;
        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.DrawSphere(Vector3.zero, 0.35f);
        c.a = selected ? 0.5f : 0.2f;
        Gizmos.color = c;
        Gizmos.DrawWireSphere(Vector3.zero, 0.35f);
        
    }

    public void OnDrawGizmos()
    {
        DrawGizmo(false);
        Gizmos.DrawIcon(transform.position, "/DORSARA/Gizmo_PatrolPoint.png", true);
    }

    public void OnDrawGizmosSelected()
    {
        DrawGizmo(true);
    }
}
