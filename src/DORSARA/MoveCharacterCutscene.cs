/*
 * Drives a NavMeshAgent character's Animator from the agent's desired velocity for a cutscene. It
 * also starts an audio source two real-time seconds after Start. MoveToDestination sends the agent
 * toward the target transform.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.AI;


namespace DORSARA
{
    public class MoveCharacterCutscene : MonoBehaviour 
	{
		public NavMeshAgent _MeshAgent;
		public Animator _Animator;
		public Transform _target;

		int _forwardsMoveHash;
		int _sidewaysMoveHash;

		const float AnimationDampTime = 0.25f;

		public AudioSource _AudioSource;
		public float AnimationsSpeed;
		

		void Start()   
		{
			SetAnimationHashes();
			StartCoroutine(PartTwoDelayed());

        }

        void Update()  
		{
			UpdateAnimations ();
		}

		public void MoveToDestination()
		{
			_MeshAgent.SetDestination (_target.position);
		}

		void UpdateAnimations()  
		{
			// Dot products project the desired velocity onto the character's forward and right
			// axes. For example, moving straight ahead at 2 with AnimationsSpeed 0.5 gives
			// Forwards 1 and Horizontal 0, damped over 0.25 s.
			_Animator.SetFloat (_forwardsMoveHash, Vector3.Dot(transform.forward, _MeshAgent.desiredVelocity) * AnimationsSpeed, AnimationDampTime, Time.deltaTime);
			_Animator.SetFloat (_sidewaysMoveHash, Vector3.Dot(transform.right, _MeshAgent.desiredVelocity) * AnimationsSpeed, AnimationDampTime, Time.deltaTime);
		}

		void SetAnimationHashes()   
		{
			_sidewaysMoveHash = Animator.StringToHash ("Horizontal");
			_forwardsMoveHash = Animator.StringToHash ("Forwards");
		}

		IEnumerator PartTwoDelayed()
		{
			// A realtime wait ignores the time scale, so slow motion or a pause does not delay the
			// audio.
			yield return new WaitForSecondsRealtime (2);

			_AudioSource.Play ();
		}
    }
}
