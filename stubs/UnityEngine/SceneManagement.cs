// Stand-in for UnityEngine.SceneManagement (Unity engine): scenes are builders the host registered with Engine.RegisterScene.
namespace UnityEngine.SceneManagement
{
	public class SceneManager
	{
		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
	}
}
