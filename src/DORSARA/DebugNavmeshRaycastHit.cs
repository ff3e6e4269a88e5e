/*
 * Each frame, tests NavMesh line of sight from this object to End and draws the result in the
 * Scene view.
 */
using UnityEngine;
using UnityEngine.AI;

namespace DORSARA
{
	public class DebugNavmeshRaycastHit : MonoBehaviour
	{
		NavMeshHit hit;
		bool blocked;

		public Transform End;

		void Update()
		{
			RayForStuff(transform.position, End.position);
		}

		[BitStrap.Button]
		public void RayForStuff(Vector3 start, Vector3 end)
		{
			blocked = NavMesh.Raycast(start, end, out hit, NavMesh.AllAreas);
			Debug.DrawLine(start, end, blocked ? Color.red : Color.green);
			if (blocked)
			{
				Debug.DrawRay(hit.position, Vector3.up, Color.red);
			}

			// When the hit's area mask is zero, this also casts back from end to start and marks
			// where that reverse ray stops.
			if (hit.mask == 0)
			{
				Debug.DrawRay(hit.position, Vector3.up, Color.blue);

				NavMeshHit hit2;
				bool blocked2 = NavMesh.Raycast(end, start, out hit2, NavMesh.AllAreas);
				Debug.DrawLine(end, start, blocked2 ? Color.white : Color.cyan);
				if (blocked2)
				{
					Debug.DrawRay(hit2.position, Vector3.up, Color.yellow);
				}
			}
		}
	}
}
