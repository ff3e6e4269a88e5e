/*
 * Sets the global Time.timeScale once from TimeScale when the object starts.
 */
using UnityEngine;

namespace DORSARA {
public class DebugSlowMotion : MonoBehaviour {
	public float TimeScale;
	
	private void Start() {
		Time.timeScale = TimeScale;
	}
}
}
