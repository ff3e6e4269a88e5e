using UnityEngine;

namespace DORSARA
{
	/// <summary>
	/// Plain class, not a MonoBehaviour: the owner calls Start once, then Update each frame after
	/// the input has changed PlayerBase.TimeScale.
	/// </summary>
	public class PlayerBaseSlowmotion
	{
		private PlayerBase _player;

		/// <summary>
		/// The player's scale starts at the engine's, so a player left at the default of 0 does not
		/// stop time before the owner sets its own start value.
		/// </summary>
		public void Start(PlayerBase player)
		{
			_player = player;
			_player.TimeScale = Time.timeScale;
		}

		/// <summary>
		/// The engine runs at most at normal speed.
		/// </summary>
		public void Update()
		{
			Time.timeScale = Mathf.Min(_player.TimeScale, 1f);
		}
	}
}
