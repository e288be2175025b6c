namespace CraftingDead
{
	using UnityEngine;

	/// <summary>
	/// Touch joystick and touch rotation values that CPlayer reads.
	/// </summary>
	public static class FPTouchControllerValue
	{
		/// <summary>
		/// Joystick deflection: x sideways, y forward.
		/// </summary>
		public static Vector2 Joystick;

		/// <summary>
		/// Rotation of this frame: x yaw, y pitch.
		/// </summary>
		public static Vector2 Rotation;
	}
}
