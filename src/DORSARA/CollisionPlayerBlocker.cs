/*
 * Draws an editor gizmo over the object's unit box: a translucent reddish cube and wire outline
 * that are more opaque when selected, plus an icon.
 */
using UnityEngine;

namespace DORSARA
{
    public class CollisionPlayerBlocker : MonoBehaviour
    {
        private void DrawGizmo(bool selected)
        {
            Color gizmoColor = new Color(0.9f, 0.2f, 0.4f, 0.1f);

            gizmoColor.a = selected ? 0.3f : 0.1f;
            Gizmos.color = gizmoColor;
            // Drawing in local space makes the unit cube follow the object's position, rotation
            // and scale.
            Gizmos.matrix = transform.localToWorldMatrix;
            Gizmos.DrawCube(Vector3.zero, Vector3.one);

            gizmoColor.a = selected ? 0.5f : 0.2f;
            Gizmos.color = gizmoColor;
            Gizmos.DrawWireCube(Vector3.zero, Vector3.one);
        }

        public void OnDrawGizmos()
        {
            DrawGizmo(false);
            Gizmos.DrawIcon(transform.position, "/DORSARA/blocked.png", true);
        }

        public void OnDrawGizmosSelected()
        {
            DrawGizmo(true);
        }
    }
}
