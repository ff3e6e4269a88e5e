/*
 * Marks an obstacle of a serialized type and draws it in the scene view as a translucent yellow
 * cube with an icon, drawn more opaque when selected.
 */
using UnityEngine;

namespace DORSARA {
	public class Obstacle : MonoBehaviour {
		public enum Type {
			Jump,
			Slide,
			Dive,
			Roll
 		}
		
		[SerializeField] 
		private Type _type;

		private void DrawGizmo(bool selected) {
			
			Color c = Color.yellow;

			c.a = selected ? .3f : .1f;
			Gizmos.color = c;

			// Draws the unit cube in local space, so it follows the object's position, rotation
			// and scale.
			Gizmos.matrix = transform.localToWorldMatrix;
			
			Gizmos.DrawCube(Vector3.zero, Vector3.one);

			c.a = selected ? .5f : .2f;
			Gizmos.color = c;
			Gizmos.DrawWireCube(Vector3.zero, Vector3.one);
		}

		public void OnDrawGizmos() {
			DrawGizmo(false);
			Gizmos.DrawIcon(transform.position, "/DORSARA/Gizmo_Obstacle.png", true);
		}

		public void OnDrawGizmosSelected() {
			DrawGizmo(true);
		}
	}
}
