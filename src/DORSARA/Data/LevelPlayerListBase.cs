/*
 * Asset holding an array of level data entries.
 */
using UnityEngine;

namespace DORSARA.Data
{
	[CreateAssetMenu()]
	public class LevelPlayerListBase : ScriptableObject
	{
		public LevelItemData[] LevelItemData;
	}

}
