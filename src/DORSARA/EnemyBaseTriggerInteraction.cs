/*
 * Sends an idle enemy that walks into this trigger to one randomly chosen EnemyBaseInteraction
 * point, with a chance set by value. On entry it claims the trigger through IsOccupied, rolls both
 * the point and the chance, tags the point with the enemy's instance ID and switches the enemy to
 * Interaction. On exit it frees the trigger, returns the enemy to Idle and clears the point's ID.
 */
using UnityEngine;

namespace DORSARA
{    
    public class EnemyBaseTriggerInteraction : MonoBehaviour
    {
        
        BasicContextProvider _context;
        public EnemyBaseInteraction[] _EnemyBaseInteraction;
        public bool IsOccupied;
        int randomInteraction;
        int randomShouldExecute;
        /// <summary>
        /// Percentage gate: rolls from 0 to 99 that are at or below value pass, so 33 lets 34 of
        /// 100 entries through.
        /// </summary>
        public int value = 33;





        // Update is called once per frame
        void Update()
        {   

            
        }

        void OnTriggerEnter(Collider other)
        {          
            
            if(IsOccupied == true)
            {
                return;
            }
            // The trigger is claimed before the roll and the enemy checks, so any collider that
            // enters blocks the rest until an exit clears it.
            IsOccupied = true;
            randomInteraction =Random.Range(0, _EnemyBaseInteraction.Length);
            randomShouldExecute = Random.Range(0, 100);

            if(randomShouldExecute > value)
            {
                return;
            }

            _context = other.gameObject.GetComponent<BasicContextProvider>();
            if(_context == null)
            {
                return;
            }
            if(_context.EnemyState != BasicContextProvider.State.Idle)
            {
                return;
            }      
     
            // The point's ID and director are set before the move, so EnemyBaseInteraction accepts
            // this enemy when it arrives.
            _EnemyBaseInteraction[randomInteraction]._id = _context.GetInstanceID();
            _EnemyBaseInteraction[randomInteraction]._PlayableDirector = _context._PlayableDirector;
            _context.MoveDirectTo(_EnemyBaseInteraction[randomInteraction].Position);
            _context.EnemyState = BasicContextProvider.State.Interaction;
            _context.GetComponent<LocomotionSimpleAgent>().ChangeUpdate = true;
            
        }

        void OnTriggerExit(Collider other)
        {
            // While the claimed enemy is at its interaction, only its own exit frees the trigger.
            if (_context != null && other.gameObject != _context.gameObject && randomShouldExecute <= value &&
                _context.EnemyState == BasicContextProvider.State.Interaction &&
                _EnemyBaseInteraction[randomInteraction]._id == _context.GetInstanceID())
            {
                return;
            }

            IsOccupied = false;

            if (randomShouldExecute > value)
            {
                return;
            }

            
            // Only the claimed enemy's own exit resets its state, and only while the point still
            // holds its ID.
            if(_context == null || other.gameObject != _context.gameObject || _EnemyBaseInteraction[randomInteraction]._id !=  _context.GetInstanceID())
            {
                return;
            }
            if (_context.EnemyState == BasicContextProvider.State.Interaction)
            {
                _context.GetComponent<LocomotionSimpleAgent>().ChangeUpdate = false;
                _context.EnemyState = BasicContextProvider.State.Idle;
                _context.GetComponent<LocomotionSimpleAgent>().ChangeUpdate = true;
            }

            // Zeroing the ID makes the point ignore this enemy on any later entry.
            _EnemyBaseInteraction[randomInteraction]._id = 0;
        }
        
    }
}
