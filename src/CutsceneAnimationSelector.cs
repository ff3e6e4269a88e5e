using UnityEngine;

public class CutsceneAnimationSelector : MonoBehaviour
{
    public int AnimationNumber = 0;

    Animator _animator;
	// Use this for initialization
	void Start ()
    {
        _animator = GetComponent<Animator>();
        // Set once at Start. Later changes to AnimationNumber do not reach the Animator.
        _animator.SetInteger("AnimationNumber", AnimationNumber);

    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
