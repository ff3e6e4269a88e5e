/*
 * Detects melee hits. It gathers up to three colliders on _LayerMask within Range of a point,
 * trigger colliders included, and punches the enemy hitboxes found there with blood impact and
 * decal effects. MeeleAttack runs this after a 0.25-second delay through a coroutine. RayForItems
 * runs the same check at once and reports whether a live enemy was hit.
 */
using System.Collections;
using UnityEngine;

namespace DORSARA
{
	public class PlayerBaseCloseCombat : MonoBehaviour
	{
		public LayerMask _LayerMask;
		public float Range;

		IEnumerator Kill(Vector3 pos, float samplingRange)
		{
			yield return new WaitForSeconds(0.25f);
			// The buffer has only three slots, so any further colliders in the sphere are not
			// seen. Empty slots stay null and are skipped.
			Collider[] coll = new Collider[3];

			Physics.OverlapSphereNonAlloc(pos, Range, coll, _LayerMask, QueryTriggerInteraction.Collide);
			float shortest = float.MaxValue;
			bool hitSomeOne = false;
			
			for (int i = 0; i < coll.Length; i++)
			{
				Collider col = coll[i];

				if (col != null)
				{
					float distance = (pos - col.transform.position).sqrMagnitude;

					// A collider is handled whenever it is nearer than every collider before it in
					// the buffer. With squared distances of 4 then 1, both are struck; with 1 then
					// 4, only the first is struck.
					if (distance < shortest)
					{
						shortest = distance;


						EnemyHitBoxBroadcast enemy = col.GetComponent<EnemyHitBoxBroadcast>();

						if (enemy != null)
						{
							// shortest has already been updated at this point, so a dead hitbox
							// still prevents farther colliders later in the buffer from being
							// struck.
							if (!enemy.IsAlive)
							{
								hitSomeOne = false;
								continue;
							}
							// The direction from this attacker to the target sets both the punch
							// and the facing of the blood impact.
							var dir = col.transform.position - transform.position;

							enemy.DamagePunch(col.transform.position, dir);

							EffectPoolManager.Instance.EmittImpacts(col.transform.position, Quaternion.LookRotation(dir), EffectPoolManager.EffectPool.Impacts.ImpactBlood);
							EffectPoolManager.Instance.EmittDecalBlood(col.transform.position, transform.position);

							hitSomeOne = true;
						}
					}
				}
			}
		}

		public void MeeleAttack(Vector3 pos, float samplingRange)
		{
			StartCoroutine(Kill(pos, samplingRange));
		}

		/// <summary>
		/// This is the same nearest-hit loop, run at once without the delay; it returns whether any
		/// enemy was hit.
		/// </summary>
		public bool RayForItems(Vector3 pos, float samplingRange)
		{
			Collider[] coll = new Collider[3];

			Physics.OverlapSphereNonAlloc(pos, Range, coll, _LayerMask, QueryTriggerInteraction.Collide);
			float shortest = float.MaxValue;
			bool hitSomeOne = false;

			for (int i = 0; i < coll.Length; i++)
			{
				Collider col = coll[i];

				if (col != null)
				{
					float distance = (pos - col.transform.position).sqrMagnitude;

					if (distance < shortest)
					{
						shortest = distance;
						EnemyHitBoxBroadcast enemy = col.GetComponent<EnemyHitBoxBroadcast>();

						if (enemy != null)
						{
							if (!enemy.IsAlive)
							{
								continue;
							}

							var dir = col.transform.position - transform.position;

							enemy.DamagePunch(col.transform.position, dir);

							EffectPoolManager.Instance.EmittImpacts(col.transform.position, Quaternion.LookRotation(dir), EffectPoolManager.EffectPool.Impacts.ImpactBlood);
							EffectPoolManager.Instance.EmittDecalBlood(col.transform.position, transform.position);

							hitSomeOne = true;
						}
					}
				}
			}
			return hitSomeOne;
		}
	}
}
