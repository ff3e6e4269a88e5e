/*
 * Apex action that sets the enemy's state to the one configured in the Apex editor, writing only
 * when it differs from the current state.
 */
using Apex.AI;
using Apex.Serialization;

namespace DORSARA
{
	public class SetState : ActionBase
	{
		[ApexSerialization]
		[FriendlyName( "State", "Sets the Enemy state" )]
		public BasicContextProvider.State state;

		public override void Execute(IAIContext context)
		{
			var simpleAIContext = (BasicContext)context;
			var enemy = simpleAIContext.Enemy;

			if( enemy.EnemyState == state )
				return;

			enemy.EnemyState = state;
		}
	}
}
