/*
 * Holds one player's state for the enemy AI. It keeps flags and weapon type set in the inspector
 * or through the properties, the player's position and the aim direction of _attach. GetPosition
 * picks the nearer of this player and SecondPlayerAi.
 */
using DORSARA.NewStuff;
using UnityEngine;
using Apex.Serialization;
using Apex.AI;
using Apex.AI.Components;
using UnityEngine.AI;

namespace DORSARA
{
    public class PlayerAI : MonoBehaviour
    {
        [SerializeField] bool _isShooting;
        [SerializeField] bool _isReloading;
        [SerializeField] bool _isAlive;
        [SerializeField] Type _weaponType;

        public Transform _attach;
        public PlayerAI SecondPlayerAi;
        

        public Vector3 Position { get { return transform.position; } }
        public bool IsShooting { get { return _isShooting; } set { _isShooting = value; } }
        public bool IsReloading { get { return _isReloading; } set { _isReloading = value; } }
        public bool IsAlive { get { return _isAlive; } set { _isAlive = value; } }
        public Type WeaponType { get { return _weaponType; } set { _weaponType = value; } }

        /// <summary>
        /// Unity stores enum fields by their numeric value, so reordering these members changes the
        /// weapon types already saved.
        /// </summary>
        public enum Type
        {
            Pistol,
            Shotgun,
            Rifle,
            SMG,
        }

        public Vector3 GetPosition(Vector3 pos)
        {
            if (SecondPlayerAi == null)
            {
                return Position.OnlyXZHeight();
            }
            // On a tie this player is kept; the result goes through OnlyXZHeight in every branch.
            return Vector3.Distance(transform.position, pos) > Vector3.Distance(SecondPlayerAi.Position, pos)
                ? SecondPlayerAi.Position.OnlyXZHeight()
                : Position.OnlyXZHeight();
        }

        public Vector3 Forward
        {
            get { return _attach.forward; }
        }
    }
}
