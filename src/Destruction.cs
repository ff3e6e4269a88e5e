using UnityEngine;
using System.Collections;

/// <summary>
/// 
/// A script to make a gameobject spawn the alternate parts, when it has been hit (with hitbox) by a moving object with mass. The health system is refering to the amount of hitboxes that has to hit the object before it respawns on the alternate position. 
/// 
/// How to use:
/// 1: Insert a prefab with the "remains", so the alternate parts for possible spawn. 
/// 2: Insert a prefab with an effect that plays with the spawn of the alternate parts.
/// 3: Children of this gameobject should be hitboxes. (min 1)
/// 4: Set the alternate parts before the script will work. (They are instantiated position)
/// 5: Use the "This" removes the game object (the one that you are using the script on), next to the rest of the project.
/// 
/// </summary>


[AddComponentMenu("DORSARA/Destruction")]
public class Destruction : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// The alternate parts, to be spawned. 
    /// </summary>
    public GameObject remains;

    /// <summary>
    /// The realistic effect to be spawned. 
    /// </summary>
    public GameObject effect;

    /// <summary>
    /// The amount of hitboxes that has to be triggered before the object is spawned. 
    /// </summary>
    public int health = 1;

    /// <summary>
    /// The boolian that marks if the object has been destroyd.
    /// </summary>
    private bool isDestroyed = false;

    /// <summary>
    /// The boolian that marks if the object can be destroyed.
    /// </summary>
    public bool destroyable = true;

    #endregion

    #region Main Methods

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Callers can invoke this, but it does nothing.
    /// </summary>
    public void SetDestroyed()
    {
    }

    /// <summary>
    /// Used to destroy the object, only to be used inside this script.
    /// </summary>
    private void DestroyObject()
    {
        //Spawn the alternate parts and effect if it has not been destroyed
        if (!isDestroyed)
        {
            //Insert the alternate parts.
            if (remains != null)
            {
                Instantiate(remains, transform.position, transform.rotation);
            }

            //Insert the effect.
            if (effect != null)
            {
                Instantiate(effect, transform.position, transform.rotation);

            }

            //Starts the destroying.
            if (destroyable == true)
            {
                // Destroy takes effect at the end of the frame, so setting the flag after it still
                // guards repeat calls in this frame.
                Destroy(gameObject);
                isDestroyed = true;
            }
        }
    }

    // Destroy object method with delay.
    IEnumerator DoDestruction()
    {
        // Delay, then destroy.
        yield return new WaitForSeconds(Random.Range(.0f, .15f));
        DestroyObject();
    }

    /// <summary>
    /// This next method is used to figure out, when something with a rigidbody hits the object, so it can start destroying.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        // Only hitboxes and the player break the object, and only when they carry a Rigidbody
        // moving faster than 1 unit per second.
        if (collider.CompareTag("HitBox")) { 
            if (collider.GetComponent<Rigidbody>()) {
                if (collider.GetComponent<Rigidbody>().velocity.magnitude > 1)
                {
                    // Each qualifying contact counts one hit against health; once it is below 1,
                    // each starts another coroutine, and DestroyObject's flag keeps the extra ones
                    // from spawning twice when destroyable is true.
                    ApplyDamage(1, collider.transform.position);
                }
            }
        }
        if (collider.CompareTag("Player"))
        {
            if (collider.GetComponent<Rigidbody>())
            {
                if (collider.GetComponent<Rigidbody>().velocity.magnitude > 1)
                {
                    StartCoroutine("DoDestruction");
                }
            }
        }
    }
    /// <summary>
    /// The hit point is not used; health 1 with damage 1 drops to 0, which is below 1, so
    /// destruction starts.
    /// </summary>
    public void ApplyDamage(int damage, Vector3 hit)
    {
        health = health - damage;
        if (health < 1)
        {
            StartCoroutine("DoDestruction");
        }
    }
    #endregion
}
