/*
 * Gives the rigidbody one random push at its own position when it starts; Reset fills in the
 * rigidbody from this object.
 */
using UnityEngine;



namespace DORSARA
{
    public class AddRandomForceToObject : MonoBehaviour
    {


        public Rigidbody _rigidBody;
        public float force;
        // Use this for initialization

        void Reset()
        {
            _rigidBody = GetComponent<Rigidbody>();

        }

        void Start()
        {

            // Dividing by timeScale makes the push stronger in slow motion: at a timeScale of 0.5
            // it doubles.
            _rigidBody.AddForceAtPosition(new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * (force * (1f / Time.timeScale)), transform.position);
        }



    }}
