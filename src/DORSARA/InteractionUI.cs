/*
 * Empty MonoBehaviour that declares no fields, properties or methods.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORSARA
{
    public class InteractionUI : MonoBehaviour
    {
        
    }
}
