/*
 * Activates every listed enemy together, then plays the sound only when one is assigned.
 */
using UnityEngine;

namespace DORSARA
{
	public class LevelObjectiveEnableEnemies : MonoBehaviour
	{
		[SerializeField] private GameObject[] _enemies;
		[SerializeField] private AudioSource _audioSource;

		public void EnableEnemies()
		{
			foreach (var enemy in _enemies)
			{
				enemy.SetActive(true);
			}

			if (_audioSource != null) _audioSource.Play();
		}
	}
}
