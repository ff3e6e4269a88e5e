/*
 * Completed only when shots fired stay strictly below ValueLimit; reaching it fails.
 */
namespace DORSARA
{
	public class LevelObjectiveShootsFired : LevelObjectiveBase
	{
		public override bool IsObjectiveCompleted()
		{
			return LevelDataBase.Instance.PlayerShootsFired < ValueLimit;
		}
	}
}
