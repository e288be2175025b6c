// Stand-in for UnityEngine.Screen and Cursor (Unity engine): a fixed 1280 x 720 screen at 160 dpi; the cursor is inert.
namespace UnityEngine
{
	public sealed class Screen
	{
		public static int width => 1280;
		public static int height => 720;
		public static float dpi => 160;
		public static bool fullScreen => true;

		public static void SetResolution(int width, int height, bool fullscreen) { }
	}

	public class Cursor
	{
		public static bool visible { get; set; } = true;
		public static CursorLockMode lockState { get; set; }

		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
	}

	public enum CursorLockMode { None, Locked }

	public enum CursorMode { Auto }
}
