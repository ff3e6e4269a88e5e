using UnityEngine;

namespace DORSARA
{
    /// <summary>
    /// Start and Update are empty, so attaching this changes nothing.
    /// </summary>
    public class CameraMoverUI : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
