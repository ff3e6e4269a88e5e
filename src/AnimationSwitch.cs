/*
 * Picks one starting animation per object: in Start it fires the Animator trigger whose name
 * equals the chosen enum value, so the trigger strings must match the controller's parameter names
 * exactly.
 */
using UnityEngine;

public class AnimationSwitch : MonoBehaviour
{
    public enum AnimationSelect{StandingGun, PrisonIdle, Cementary, Exe1}
    public AnimationSelect animationSelect;
    

    private Animator _animController;
    
    // Start is called before the first frame update
    void Start()
    {
        // Needs an Animator on the same GameObject, or the SetTrigger calls below fail.
        _animController = GetComponent<Animator>();
        if (animationSelect == AnimationSelect.StandingGun)
        {
            _animController.SetTrigger("StandingGun");
        }

        if (animationSelect == AnimationSelect.PrisonIdle)
        {
            _animController.SetTrigger("PrisonIdle");
        }
        if (animationSelect == AnimationSelect.Cementary)
        {
            _animController.SetTrigger("Cementary");
        }
        if (animationSelect == AnimationSelect.Exe1)
        {
            _animController.SetTrigger("Exe1");
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
