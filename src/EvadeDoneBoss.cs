using UnityEngine;
using DORSARA;

/// <summary>
/// The boss is in Evade while the evade animation plays, and back in Attack, facing its target
/// again, when it ends.
/// </summary>
public class EvadeDoneBoss : StateMachineBehaviour
{
    public EnemyBossContextProvider _context;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _context.EnemyState = EnemyBossContextProvider.State.Evade;
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _context.EnemyState = EnemyBossContextProvider.State.Attack;
        _context.LookForward = false;
    }
}
