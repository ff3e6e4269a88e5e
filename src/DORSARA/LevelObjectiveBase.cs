/*
 * Base objective: it registers with LevelDataBase in Start and reports completion through
 * IsObjectiveCompleted, which is always false here and overridden by subclasses.
 */
using UnityEngine;

namespace DORSARA
{
	[RequireComponent(typeof(LevelDataBase))]
	public class LevelObjectiveBase : MonoBehaviour
	{
		public string ObjectiveDescription;
		public string ObjectictiveValueDescription;
		public float CurrentValue;
		public float ValueLimit;
		public int Score;

		public enum Type
		{
			UnderFloat, OverFloat, UnderInt, OverInt, UnderTimer, Null
		}

		public Type ObjectiveType;

		private void Start()
		{
			LevelDataBase.Instance.RegisterDataType(this);
		}

		public virtual bool IsObjectiveCompleted()
		{
			return false;
		}
	}
}
