/*
 * Sets the shared context's enemy weapon state to Reload while the animator is in this state, and
 * back to Fire on exit.
 */
using UnityEngine;
using DORSARA;

public class EnemyReloadBehavior : StateMachineBehaviour
{
    public BasicContextProvider _context;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _context.EnemyWeaponState = BasicContextProvider.WeaponState.Reload;
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _context.EnemyWeaponState = BasicContextProvider.WeaponState.Fire;
    }
}
