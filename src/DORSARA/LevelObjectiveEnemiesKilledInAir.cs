/*
 * Completed only when air kills strictly exceed ValueLimit; a limit of 5 needs 6.
 */
namespace DORSARA
{
	public class LevelObjectiveEnemiesKilledInAir : LevelObjectiveBase
	{
		public override bool IsObjectiveCompleted()
		{
			return LevelDataBase.Instance.PlayerEnemiesKilledInAir > ValueLimit;
		}
	}
}
