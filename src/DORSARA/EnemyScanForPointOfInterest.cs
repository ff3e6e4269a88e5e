using System;
using UnityEngine;
using UnityEngine.AI;
using Apex.AI;
using Apex.Serialization;

namespace DORSARA
{
	/// <summary>
	/// Scans for points of interest (POI). POIs are game objects in the observations layer within the scan range
	/// around the agent; new ones are added to the <see cref="UnitBaseContext"/> context.
	/// </summary>
	public sealed class EnemyScanForPointOfInterest : ActionBase
	{
		[FriendlyNameAttribute("Observations Layer", "The layer in which the scannable units reside, i.e. only game objects in this layer can be scanned.")]
		[ApexSerializationAttribute]
		public LayerMask observationsLayer;

		[ApexSerializationAttribute]
		[FriendlyNameAttribute("Scan Range", "The scanning range used for the OverlapSphere check, i.e. only colliders within this range are scanned.")]
		public float scanRange = 10f;


		/// <summary>
		/// Executes the POI scan.
		/// </summary>
		/// <param name="context">Context.</param>
		public override void Execute(IAIContext context)
		{
			// Only works with a UnitBaseContext; other context types throw an
			// InvalidCastException.
			var aiContext = (UnitBaseContext)context;

			foreach (var c in Physics.OverlapSphere(aiContext.unit.position, scanRange, observationsLayer))
			{
				// Skips the agent's own collider, which also lies inside the sphere.
				if (object.ReferenceEquals(c.gameObject, aiContext.Self.gameObject))
					continue;
				// Each game object is listed once; entries are never removed here.
				if (!aiContext.POIObservations.Contains(c.gameObject))
				{
					aiContext.POIObservations.Add(c.gameObject);
					Debug.Log("NEW POI FOUND AT: " + c.gameObject.transform.position + " POSITION, WITH NAME: " + c.gameObject.name);
				}
			}
		}
	}
}
