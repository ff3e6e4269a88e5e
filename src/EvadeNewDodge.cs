using UnityEngine;
using DORSARA;

/// <summary>
/// On each dodge state: entering it starts the timed return to combat.
/// </summary>
public class EvadeNewDodge : StateMachineBehaviour
{
    public BasicContextProvider _context;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _context.DodgeDoneStart();
    }
}
