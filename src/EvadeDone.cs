using UnityEngine;
using DORSARA;

/// <summary>
/// Leaving the evade animation restores aim, speed and the layer weight.
/// </summary>
public class EvadeDone : StateMachineBehaviour
{
    public BasicContextProvider _context;

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _context.DodgeDone();
    }
}
