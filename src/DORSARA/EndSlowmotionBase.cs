/*
 * Restores normal time on start, with a 0.02 s physics step scaled by the time scale.
 */
using UnityEngine;
namespace DORSARA
{
	public class EndSlowmotionBase : MonoBehaviour
	{
		void Start()
		{
			Time.timeScale = 1f;

			Time.fixedDeltaTime = Time.timeScale * 0.02f;
		}
	}

}
