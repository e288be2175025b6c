// Stand-in for UnityEngine.Debug (Unity engine): one line each to standard output.
namespace UnityEngine
{
	public sealed class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object message) { Write("", message); }

		public static void LogWarning(object message) { Write("warning: ", message); }

		public static void LogError(object message) { Write("error: ", message); }

		static void Write(string pPrefix, object pMessage)
		{
			// Line breaks become spaces here; Unity keeps multi-line messages.
			System.Console.WriteLine(pPrefix + (pMessage == null ? "Null" : pMessage.ToString().Replace("\r", "").Replace('\n', ' ')));
		}
	}
}
