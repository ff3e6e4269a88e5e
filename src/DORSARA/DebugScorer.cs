using UnityEngine;

namespace DORSARA
{
	public class DebugScorer : MonoBehaviour 
	{
		public Transform SampledPosition;                   // position of sampled position
		public Transform Player;							// position of player
		public Transform Enemy;								// position of enemy
		public float Aggress;								// For whether the enemy is last-hesitation or aggressive-attack type.
		public float Score;									// Maximum score that is possible.
		readonly float minDistance = 3f;					// Defines the limit where the AI doesn't want to go any closer.
		readonly float maxDistance = 15f;					// Defines the limit where the AI doesn't want to go any farther.
        readonly float prevDistanceToPlayer = 4f;			// Previous distance to player

		public void Update()
		{
            float score = 0f;
			Vector3 enemyPosXZ = (Player.position - Enemy.position).OnlyXZ();
			Vector3 toSampledXZ = (Player.position - SampledPosition.position).OnlyXZ();
			// Aggress 0 gives an optimal distance of 18, 0.5 gives 10.5, and 1 gives 3
			// (minDistance).
			float optimalDistance = maxDistance+minDistance-(maxDistance*Aggress);
			float distanceToPlayer = (Player.position-SampledPosition.position).magnitude;
			float changeInDistance = optimalDistance - distanceToPlayer;
			// Loses one point per unit away from optimal, floored at 0. With Score 10, optimal
			// 10.5 and distance 7, the score is 6.5.
			score = Mathf.Max(0, Score-Mathf.Abs(changeInDistance));
            // Zero when the sample lies beyond the player from the enemy (XZ dot below 0) or is
            // closer than minDistance.
            if (Vector3.Dot(enemyPosXZ, toSampledXZ) < 0f || distanceToPlayer < minDistance) {
                score = 0;
            }
        }
	}
}
