// Stand-in for UnityEngine.Input, Touch, TouchPhase and KeyCode (the input device): plain, headless; the host feeds it.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keys and one finger. The host's calls take effect at the start of the coming frame (NextFrame):
	/// pressed keys are down for that frame only; touch events are played one a frame, in order.
	/// </summary>
	public sealed class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
		static readonly Queue<KeyValuePair<TouchPhase, Vector2>> events = new Queue<KeyValuePair<TouchPhase, Vector2>>();
		static Touch touch;

		#region HOST
		/// <summary>The key is held in the coming frame, up after; pressed again for the next frame, it stays held.</summary>
		public static void PressKey(KeyCode pKey) => pressed.Add(pKey);
		/// <summary>A finger goes down at the pixel: Began in its frame, then Stationary.</summary>
		public static void TouchDown(Vector2 pPosition) => events.Enqueue(new KeyValuePair<TouchPhase, Vector2>(TouchPhase.Began, pPosition));
		/// <summary>The finger moves by pDelta pixels: Moved in its frame.</summary>
		public static void TouchMove(Vector2 pDelta) => events.Enqueue(new KeyValuePair<TouchPhase, Vector2>(TouchPhase.Moved, pDelta));
		/// <summary>The finger lifts: Ended in its frame, then no touch.</summary>
		public static void TouchUp() => events.Enqueue(new KeyValuePair<TouchPhase, Vector2>(TouchPhase.Ended, Vector2.zero));
		#endregion

		/// <summary>Applies the host's input for the coming frame.</summary>
		internal static void NextFrame()
		{
			held.Clear();
			held.UnionWith(keys);
			keys.Clear();
			keys.UnionWith(pressed);
			pressed.Clear();
			if (touchCount == 1 && touch.phase == TouchPhase.Ended) touchCount = 0;
			touch.deltaPosition = Vector2.zero;
			touch.phase = TouchPhase.Stationary;
			if (events.Count > 0)
			{
				KeyValuePair<TouchPhase, Vector2> e = events.Dequeue();
				if (e.Key == TouchPhase.Began)
				{
					touchCount = 1;
					touch.position = e.Value;
					touch.phase = e.Key;
				}
				else if (touchCount == 1)
				{
					touch.phase = e.Key;
					if (e.Key == TouchPhase.Moved)
					{
						touch.deltaPosition = e.Value;
						touch.position += e.Value;
					}
				}
			}
			if (touchCount == 1) mousePosition = touch.position;
		}

		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !held.Contains(key);
		/// <summary>The input manager's buttons: "Jump" is Space.</summary>
		public static bool GetButton(string buttonName) => buttonName == "Jump" && keys.Contains(KeyCode.Space);
		/// <summary>Button 0 is down while a finger is.</summary>
		public static bool GetMouseButton(int button) => button == 0 && touchCount == 1 && touch.phase != TouchPhase.Ended;
		/// <summary>No mouse here: every axis stays at rest.</summary>
		public static float GetAxis(string axisName) => 0;
		/// <summary>Where the last touch was.</summary>
		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get; private set; }
		public static Touch GetTouch(int index) => touch;
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode
	{
		Escape = 27, Space = 32, RightControl = 305, LeftControl = 306
	}
}
