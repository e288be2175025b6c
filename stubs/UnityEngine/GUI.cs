// Stand-in for UnityEngine immediate-mode GUI (GUI, GUILayout, GUIStyle), CanvasGroup and RectTransformUtility: nothing is drawn.
namespace UnityEngine
{
	public class GUI
	{
		/// <summary>Tint of what is drawn next.</summary>
		public static Color color { get; set; } = Color.white;

		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public class GUILayout
	{
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static GUILayoutOption MaxWidth(float maxWidth) => new GUILayoutOption();
	}

	public sealed class GUILayoutOption { internal GUILayoutOption() { } }

	public sealed class GUIStyle
	{
		public Font font { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public GUIStyleState normal { get; } = new GUIStyleState();

		/// <summary>A style named by a skin ("box"): a plain style here.</summary>
		public static implicit operator GUIStyle(string str) => new GUIStyle();
	}

	public sealed class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public sealed class CanvasGroup : Behaviour { }

	public sealed class RectTransformUtility
	{
		/// <summary>Whether the pixel lies in the rect's box: world x,y are its centre in pixels, sizeDelta times lossy scale its size.</summary>
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
		{
			Vector3 c = rect.position, s = rect.lossyScale;
			return System.Math.Abs(screenPoint.x - c.x) * 2 <= rect.sizeDelta.x * s.x && System.Math.Abs(screenPoint.y - c.y) * 2 <= rect.sizeDelta.y * s.y;
		}
	}
}
