using UnityEngine;


namespace DORSARA
{
    /// <summary>
    /// All three methods are empty, so this component does nothing.
    /// </summary>
    public class UpgradesBase : MonoBehaviour {

        // Use this for initialization
        void Start() {

        }

        // Update is called once per frame
        void Update() {

        }

        



        void CollectDataFromPlayer()
        {

        }
    }
}
