/*
 * Apex AI action that gathers objects on a chosen layer near the unit into the context's door
 * list, adding each GameObject only once.
 */
using Apex.AI;
using UnityEngine;

namespace DORSARA
{
	public sealed class EnemyScanForDoorObservations : ActionBase
	{
		[FriendlyName("Observations Layer", "The layer in which the scannable units reside, i.e. only game objects in this layer can be scanned.")]
		[Apex.Serialization.ApexSerialization]
		public LayerMask observationsLayer;

		[FriendlyName("Scan Range", "The scanning range used for the OverlapSphere check, i.e. only colliders within this range are scanned.")]
		[Apex.Serialization.ApexSerialization]
		public float scanRange = 10f;

		public override void Execute(IAIContext context)
		{
			UnitBaseContext aiContext = (UnitBaseContext)context;
			
			// The sphere is centred on the unit with radius scanRange, and only colliders in
			// observationsLayer are returned.
			var cs = Physics.OverlapSphere(aiContext.unit.position, scanRange, observationsLayer);
			foreach (var collider in cs)
			{
				// Skips the unit's own collider in case it sits in the scanned layer.
				if (object.ReferenceEquals(collider.gameObject, aiContext.Self.gameObject))
				{
					continue;
				}

				// The Contains check keeps duplicates out, so a GameObject with several colliders
				// is stored and logged once. The lookup is linear in the list's length.
				if (!aiContext.doorObservations.Contains(collider.gameObject))
				{
					aiContext.doorObservations.Add(collider.gameObject);
					
					Debug.Log("NEW DOOR FOUND AT: " + collider.gameObject.transform.position + " POSITION, WITH NAME: " + collider.gameObject.name);
				}
			}
		}
	}
}
