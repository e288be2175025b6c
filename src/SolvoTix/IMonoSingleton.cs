using UnityEngine;

namespace SolvoTix {

	/// <summary>
	/// Template for singletons extended from MonoBehaviour - the better approach than using the static methods
	/// </summary>
	public abstract class IMonoSingleton: MonoBehaviourBase {
		
		/// <summary>
		/// Called by the system on load scene
		/// </summary>
		public abstract void OnLoaded();
		
		/// <summary>
		/// Called by the system on load scene
		/// </summary>
		public virtual void OnLoaded(string _loadedSceneID) { }
	}
}
