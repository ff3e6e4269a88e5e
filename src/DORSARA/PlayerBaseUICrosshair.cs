using UnityEngine;

namespace DORSARA
{
	/// <summary>
	/// The crosshair on the world canvas. PlayerBaseHUD moves it each frame and sets its type.
	/// </summary>
	public class PlayerBaseUICrosshair : MonoBehaviour
	{
		/// <summary>
		/// Type1 marks a kill shot, Type2 a normal one.
		/// </summary>
		public enum Type
		{
			Type1,
			Type2
		}

		public Type CrosshairType { get; set; }

		public bool IsVisible
		{
			get { return gameObject.activeSelf; }
			set { gameObject.SetActive(value); }
		}

		public Vector3 Position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}
	}
}
