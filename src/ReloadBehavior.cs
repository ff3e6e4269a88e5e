using UnityEngine;

using DORSARA;

/// <summary>
/// Keeps weapon.IsReloading true exactly while the animator is in this state. The weapon must be
/// assigned, or both callbacks throw.
/// </summary>
public class ReloadBehavior : StateMachineBehaviour
{
	
	public WeaponBase weapon;

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		weapon.IsReloading = true;
	}

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		weapon.IsReloading = false;
	}
}
