/*
 * Apex action that starts a reload on the enemy unless its weapon state already shows a reload in
 * progress, so repeated runs do not restart it.
 */
#region

using Apex.AI;
using Apex.Serialization;
using UnityEngine;

#endregion

namespace DORSARA
{
	public class ReloadWeapon : ActionBase
	{
		#region Public_Methods
		public override void Execute( IAIContext context )
		{
			var simpleAIContext = (BasicContext)context;
			var enemy = simpleAIContext.Enemy;

			if (enemy.EnemyWeaponState == BasicContextProvider.WeaponState.Reload)
				return;

            enemy.ReloadWeapon();
		}
		#endregion
   }
}
