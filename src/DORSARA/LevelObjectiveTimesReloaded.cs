/*
 * Completed only when reloads stay strictly below ValueLimit; reaching it fails.
 */
namespace DORSARA
{
	public class LevelObjectiveTimesReloaded : LevelObjectiveBase
	{
		public override bool IsObjectiveCompleted()
		{
			return LevelDataBase.Instance.PlayerTimesReloaded < ValueLimit;
		}
	}
}
