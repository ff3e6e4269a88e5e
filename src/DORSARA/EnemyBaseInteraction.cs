/*
 * Marks a spot where one assigned enemy plays a timeline animation. EnemyBaseTriggerInteraction
 * writes the enemy's instance ID into _id and puts the enemy into Interaction. When that enemy
 * then enters this trigger, the point binds its PlayableAsset to the enemy's PlayableDirector,
 * plays it and starts Timer. Timer returns the enemy to Idle once the timeline's duration has
 * passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

namespace DORSARA
{
    public class EnemyBaseInteraction : MonoBehaviour
    {
        /// <summary>
        /// Overwritten on each accepted entry with the timeline's duration in seconds.
        /// </summary>
        public float DelayTime;

        public Vector3 Position { get { return this.transform.position; } }

        public Type InteractionType;

        public enum Type
        {
            StandardInteraction,
            Talk,
            Sit
        }

        public PlayableAsset _PlayableAsset;
        public PlayableDirector _PlayableDirector;
        public int _id;
        /// <summary>
        /// Set on the first matching entry and kept afterwards; Timer and OnTriggerStay both act on
        /// it.
        /// </summary>
        BasicContextProvider _context;

        /// <summary>
        /// Draws in local space through the transform matrix, so the 0.5 sphere follows this
        /// point's position, rotation and scale; selection raises the opacity.
        /// </summary>
        void DrawGizmo(bool selected)
        {
            Color c = Color.cyan;
            c.a = selected ? 0.3f : 0.1f;
            Gizmos.color = c;
            Gizmos.matrix = transform.localToWorldMatrix;
            Gizmos.DrawSphere(Vector3.zero, 0.5f);
            c.a = selected ? 0.5f : 0.2f;
            Gizmos.color = c;
            Gizmos.DrawWireSphere(Vector3.zero, 0.5f);

        }

        public void OnDrawGizmos()
        {
            DrawGizmo(false);
            Gizmos.DrawIcon(transform.position, "/DORSARA/Gizmo_PointOfInterest.png", true);
        }

        public void OnDrawGizmosSelected()
        {
            DrawGizmo(true);
        }

        IEnumerator Timer()
        {
            yield return new WaitForSeconds(DelayTime);

            // Checked again because the enemy may have left Interaction during the wait, in which
            // case it keeps the state it has now.
            if (_context.EnemyState == BasicContextProvider.State.Interaction)
            {
                _context.GetComponent<UnityEngine.AI.NavMeshAgent>().updateRotation = true;
                _context.EnemyState = BasicContextProvider.State.Idle;
                _context.GetComponent<LocomotionSimpleAgent>().ChangeUpdate = false;
            }
        }

        /// <summary>
        /// While the assigned enemy stays inside, it is turned toward this point's rotation at 50
        /// degrees per second, about 0.83 degrees per frame at 60 fps. Other colliders inside are
        /// left alone.
        /// </summary>
        void OnTriggerStay(Collider other)
        {
            if(_context == null || other.gameObject != _context.gameObject || _id != _context.GetInstanceID())
            {
                return;
            }

            float turnSpeed = 50f * Time.deltaTime;
            
                Quaternion lookOnLook = Quaternion.RotateTowards(other.transform.rotation, transform.rotation, turnSpeed);
                other.transform.rotation = lookOnLook;
           
                
        }


        void OnTriggerEnter(Collider other)
        {
            // Only the assigned enemy is kept; any other collider leaves the enemy this point
            // holds as it is.
            var context = other.gameObject.GetComponent<BasicContextProvider>();
            if(context == null || _id != context.GetInstanceID())
            {
                return;
            }
            _context = context;
            if(_context.EnemyState != BasicContextProvider.State.Interaction)
            {
                return;
            }

            _context._PlayableDirector.playableAsset = _PlayableAsset;
            DelayTime =(float)_context._PlayableDirector.playableAsset.duration;

            // Every output track of the asset is bound to the enemy's Animator, so one director
            // can play the timeline of whichever point the enemy reaches.
            foreach (var track in _context._PlayableDirector.playableAsset.outputs)
            {
                _context._PlayableDirector.SetGenericBinding(track.sourceObject, _context.GetComponent<Animator>());
            }
            // Rotation control is taken from the NavMeshAgent so OnTriggerStay can turn the enemy;
            // Timer hands it back.
            _context.GetComponent<UnityEngine.AI.NavMeshAgent>().updateRotation = false;
            _context._PlayableDirector.Play();

            // Stopping by name first makes a repeat entry restart the countdown rather than run
            // two timers.
            StopCoroutine("Timer");
            StartCoroutine("Timer");

            
        }

    }
}
