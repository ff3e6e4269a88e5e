using System;
using UnityEngine;
using UnityEngine.AI;
using Apex.AI;
using Apex.Serialization;

namespace DORSARA
{
	/// <summary>
	/// Scans for positions. Positions are sampled on the nav mesh in a square around the agent
	/// and stored in the <see cref="UnitBaseContext"/> context.
	/// </summary>
	public sealed class EnemyScanForPositions : ActionBase
	{
    
		[ApexSerializationAttribute]
		[FriendlyNameAttribute("Sampling Range", "How large a range points are sampled in, in a square with the entity in the center")]
		public float samplingRange = 12;
    
		[ApexSerializationAttribute]
		[FriendlyNameAttribute("Sampling Density", "How much distance there is between individual point samples")]
		public float samplingDensity = 1.5f;


		/// <summary>
		/// Executes the position scan.
		/// </summary>
		/// <param name="context">Context.</param>
		public override void Execute(IAIContext context)
		{
			// Results from the previous scan are dropped before resampling.
			var aiContext = (UnitBaseContext)context;
        
			aiContext.sampledPositions.Clear();
        
			var areaHalf = samplingRange * 0.5f;
        
			// Example: range 12 and density 1.5 give 8 samples per axis from -6 to 4.5, or 64
			// points.
			for (var x = -areaHalf; x < areaHalf; x += samplingDensity)
			{
				for (var z = -areaHalf; z < areaHalf; z += samplingDensity)
				{
					// y is the unit's height, so only nav mesh near the unit's ground is found.
					var testPoint = new Vector3(aiContext.unit.position.x + x, aiContext.unit.position.y, aiContext.unit.position.z + z);
					NavMeshHit hit;
					// A radius of half the density keeps each sample inside its own grid cell.
					if (NavMesh.SamplePosition(testPoint, out hit, samplingDensity * 0.5f, aiContext.navMeshAgent.areaMask))
						aiContext.sampledPositions.Add(hit.position);
				}
			}
		}
	}

}
