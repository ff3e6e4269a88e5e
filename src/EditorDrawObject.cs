/*
 * Editor helper base that draws each object as a translucent box matching its transform, with an
 * icon.
 */
using UnityEngine;  namespace DORSARA {
public abstract class EditorDrawObject : MonoBehaviour
{
    protected void DrawGizmo(bool selected, Color color)
    {
        // A unit cube is drawn through localToWorldMatrix, so it follows the object's scale and
        // rotation. Selection raises fill and wire opacity.
        color.a = selected ? .3f : .1f;
        Gizmos.color = color;
        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.DrawCube(Vector3.zero, Vector3.one);

        color.a = selected ? .5f : .2f;
        Gizmos.color = color;
        Gizmos.DrawWireCube(Vector3.zero, Vector3.one);
    }

    public virtual void OnDrawGizmos()
    {
        DrawGizmo(false, Color.grey);
        Gizmos.DrawIcon(transform.position, "/DORSARA/Gizmo_Dialouge.png");
    }

}
}
