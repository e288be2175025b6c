// Stand-in for UnityEngine.Camera (Unity engine): plain, headless; a 60° vertical field of view on the Screen.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000;

		/// <summary>The enabled camera on an active object tagged "MainCamera", or null.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (c.enabled && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		/// <summary>Ray from the near plane through the screen pixel.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float t = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			Vector3 local = new Vector3((2 * position.x / Screen.width - 1) * t * Screen.width / Screen.height, (2 * position.y / Screen.height - 1) * t, 1);
			Vector3 d = transform.rotation * local;
			return new Ray(transform.position + d * nearClipPlane, d);
		}
	}
}
