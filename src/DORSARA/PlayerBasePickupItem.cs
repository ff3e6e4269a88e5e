/*
 * Empty MonoBehaviour component with no fields or methods.
 */
using UnityEngine;

namespace DORSARA
{
	public class PlayerBasePickupItem : MonoBehaviour
	{
	}
}
