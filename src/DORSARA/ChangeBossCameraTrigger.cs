/*
 * When a Player-tagged collider enters this trigger, tells the assigned player camera that the
 * boss reached its end waypoint.
 */
using UnityEngine;


namespace DORSARA
{
    public class ChangeBossCameraTrigger : MonoBehaviour
    {

        public PlayerBaseCamera _PlayerBaseCamera;

        void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.CompareTag("Player"))
            {
                _PlayerBaseCamera.OnBossReachedEndWaypoint();
            }
        }
    }

}
