using UnityEngine;

namespace DORSARA
{
	/// <summary>
	/// Sits on the player's reload state. PlayerBase sets Player in Start; leaving the state ends
	/// the reload.
	/// </summary>
	public class PlayerBaseReloadBehavior : StateMachineBehaviour
	{
		public PlayerBase Player { get; set; }

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			Player.IsReloading = false;
		}
	}
}
