/*
 * Apex AI action that writes its designer-set speed, 10 by default, into the unit's movementSpeed.
 */
using Apex.AI;
using UnityEngine;

namespace DORSARA
{
    public class EnemySetMovementSpeed : ActionBase
    {
        /// <summary>
        /// Serialized by Apex so the value entered in the AI editor is saved with the AI.
        /// </summary>
        [Apex.Serialization.ApexSerialization]
        [FriendlyName("Movement Speed", "Set movement speed for unit.")]
        public float movementSpeed = 10;
        
        public override void Execute(IAIContext context)
        {
            UnitBaseContext aiContext = (UnitBaseContext) context;
            ((IHasMovement) aiContext.unit).movementSpeed = movementSpeed;
        }
    }
}
