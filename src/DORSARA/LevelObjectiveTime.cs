/*
 * Completed only when level time is strictly below ValueLimit; equal fails.
 */
namespace DORSARA
{
	public class LevelObjectiveTime : LevelObjectiveBase
	{
		public override bool IsObjectiveCompleted()
		{
			return LevelDataBase.Instance.PlayerLevelTime < ValueLimit;
		}
	}
}
