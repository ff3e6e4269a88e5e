/*
 * Gives slider counters a value text and a value-description text for subclasses to fill.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORSARA
{
	public class LevelDataUiBase : SliderUICounter
	{
		[SerializeField] protected Text ValueDescriptionText;
		[SerializeField] protected Text ValueText;
	}
}
