/*
 * An empty component with only a parameterless constructor; it adds no behavior.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace DORSARA
{
	public class PS4SetSaveDataInfo : MonoBehaviour
	{
		public PS4SetSaveDataInfo()
		{

		}
	}
}
