using UnityEngine;

namespace DORSARA
{
	/// <summary>
	/// Holds one number set in the Inspector.
	/// </summary>
	public class DebugGetColor : MonoBehaviour
	{
		public int number;

		// Start is called before the first frame update
		void Start()
		{
		}
	}
}
