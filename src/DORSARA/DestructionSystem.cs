/*
 * Destroys its GameObject after a very short random delay in three cases: a Player-tagged collider
 * enters, a HitBox-tagged collider with a non-kinematic Rigidbody enters, or ApplyDamage drops
 * health below 1. Destruction spawns the optional remains and effect prefabs at the object's pose.
 * When destroyable is set, it also plays SFX_Destroyed on the AudioSource found from the parent
 * and destroys the GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


namespace DORSARA
{
    public class DestructionSystem : MonoBehaviour
    {

        public GameObject remains;
        public GameObject effect;
        bool isDestroyed;

        [SerializeField]
        AudioClip SFX_Destroyed;

        AudioSource _audioSource;

        public  int health = 1;
        
        public bool destroyable = true;


        // Use this for initialization
        void Start ()
        {
            _audioSource = GetComponentInParent <AudioSource>();
        }
        
        // Update is called once per frame
        void Update ()
        {
        
        }

        public void SetDestroyed()
        {
        }

        void DestroyObject()
        {
            // isDestroyed is set only in the destroyable branch. A non-destroyable object
            // therefore spawns remains and effect again on every call.
            if (!isDestroyed)
            {
                if (remains != null)
                {
                    Instantiate(remains, transform.position, transform.rotation);
                }

                if (effect != null)
                {
                    Instantiate(effect, transform.position, transform.rotation);
                }

                if (destroyable)
                {
                    _audioSource.PlayOneShot(SFX_Destroyed);
                    isDestroyed = true;
                    Destroy(gameObject);
                }
            }
        }

        IEnumerator DoDestruction()
        {
            // Random.Range with float arguments gives a value from 0 to 0.01, so the wait is at
            // most one hundredth of a second.
            yield return new WaitForSeconds(Random.Range(0, 0.01f));
            DestroyObject();
        }

        void KillCloseEnemies()
        {
        }


        void OnTriggerEnter(Collider collider)
        {
            Rigidbody collideRigidbody = collider.GetComponent<Rigidbody>();
            if (collider.CompareTag("Player"))
            {

                StartCoroutine("DoDestruction");

            }
            else if (collider.CompareTag("HitBox"))
            {
                // A HitBox collider without a Rigidbody is ignored.
                if (collideRigidbody == null)
                {
                    return;
                }

                if (!collideRigidbody.isKinematic)
                {
                    StartCoroutine("DoDestruction");
                }

            }
        }

        public void ApplyDamage(int damage, Vector3 hit)
        {
            // With health 1, any damage of 1 or more starts destruction. A negative damage value
            // raises health.
            health -= damage;
            

            if(health < 1)
            {
              
                StartCoroutine("DoDestruction");
            }
        }
       
    }
}
