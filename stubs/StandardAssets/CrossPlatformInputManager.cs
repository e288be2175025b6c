// Stand-in for UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager (Unity Standard Assets, as modified by the project): plain, headless.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	/// <summary>
	/// The input the game's controllers read on every platform; the host sets its move axes.
	/// </summary>
	public static class CrossPlatformInputManager
	{
		private static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get { return Input.mousePosition; } }

		/// <summary>
		/// Mobile or desktop input: here both are the host's, so nothing changes.
		/// </summary>
		public static void SetPlatform(bool pMobile)
		{
		}

		/// <summary>
		/// The value last set for that axis, else 0.
		/// </summary>
		public static float GetAxis(string pName)
		{
			float tValue;
			axes.TryGetValue(pName, out tValue);
			return tValue;
		}

		public static void SetAxis(string pName, float pValue)
		{
			axes[pName] = pValue;
		}
	}
}
