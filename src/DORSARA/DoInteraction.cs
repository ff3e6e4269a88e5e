/*
 * Apex action that casts its context to BasicContext and reads the enemy from it.
 */
using Apex.AI;

namespace DORSARA
{
	public class DoInteraction : ActionBase
	{
		public override void Execute(IAIContext context)
		{
			var simpleAIContext = (BasicContext)context;
			var enemy = simpleAIContext.Enemy;
		}
	}
}
