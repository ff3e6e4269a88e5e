/*
 * Replaces the intact model with its broken parts by hiding every CompleteParts object and showing
 * every DynamicParts object. It then queues the ObjectFx effect at this transform through
 * EffectPoolManager.Instance; the base class's particle play does not run.
 */
using UnityEngine;

namespace DORSARA
{
    public class DynamicDestruction : DestructionImpact
    {
        public GameObject[] CompleteParts;
        public GameObject[] DynamicParts;
        public EffectPoolManager.EffectPool.Objects ObjectFx;
        
        [BitStrap.Button]
        public override void DestroyObject()
        {
            for (int i = 0; i < CompleteParts.Length; i++)
            {
                CompleteParts[i].SetActive(false);
            }
            for (int i = 0; i < DynamicParts.Length; i++)
            {
                DynamicParts[i].SetActive(true);
            }

            EffectPoolManager.Instance.EmittObjectDestroyed(transform.position, transform.rotation, ObjectFx);
        }
    }
}
