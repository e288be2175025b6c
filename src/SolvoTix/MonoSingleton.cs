using UnityEngine;

namespace SolvoTix {

	/// <summary>
	/// Template for singletons extended from MonoBehaviour - the better approach than using the static methods
	/// </summary>
	public abstract class MonoSingleton<T>: MonoBehaviourBase where T: Component {		
		/// <summary>
		/// Each closed generic type has its own copy of these statics, one per T.
		/// </summary>
		protected static T	instance;		

		static bool instantiated;
		static bool destroyed; // Note - Win7x64 - creates an infinite loop if an instance is invoked during the OnApplicationQuit event (i.e. during session shutdown)		
		
		// Test for at least single instance

		public static bool IsNull
		{
			get {
				return (instance == null);
			}
		}
		
		/// <summary>
		/// Returns an instance of the object - it may already been there, or creates a new one if the singleton does not exist (i.e "lazy initiliazer")
		/// </summary>
		public static T GetInstance() {
			// Test for at least single instance

			if (destroyed) {
				// After OnApplicationQuit this returns null, so nothing new is created during
				// shutdown.
				return null;
			}
			
			// Already instantiated

			if (instantiated) {
				return instance;
			}
	
			// Choose the first object of the type to persist instance in singleton

			T[]	objects = GameObject.FindObjectsOfType<T>();

			if (objects.Length > 0) {
				// Check if object count

				if (objects.Length > 1) {
					Debug.LogWarning("Ve scéně je více výskytů singletonu \"" + typeof(T) + "\". První výskyt byl ponechán. Ostatní byly zničeni");

					// Destroy extra objects

					for (int i = 1; i < objects.Length; i++) {
						// The whole GameObject of each duplicate is destroyed, including its other
						// components. Unity destroys it at the end of the frame.
						GameObject.Destroy(objects[i].gameObject);
					}
				}

				// Action

				instance		= objects[0];
				instantiated	= true;
				destroyed		= false;
				
				return instance;
			}
			
			// For T = MyNs.Audio this gives "#MyNs.Audio" and the object name "#(S)MyNs.Audio".
			string	path	= "#" + (typeof(T)).ToString();
			string	name	= "#(S)" + (typeof(T)).ToString();
			
			GameObject	go = Prefabs.LoadInternal(path);

			if (go == null) {
				go				= new GameObject(name);
				instance		= go.AddComponent<T>();
			}
			else {
				go.name			= name;
				// A loaded prefab must carry a T, or instance is null while still marked as
				// instantiated.
				instance		= go.GetComponent<T>();
			}


			instantiated	= true;
			destroyed		= false;

			return instance;
		}

		/// <summary>
		/// Returns an instance of the object - it may already been there, or creates a new one if the singleton does not exist (i.e "lazy initiliazer")
		/// </summary>
		public static T Instance
		{
			get {
				return (GetInstance());
			}
		}

		// Awake

		protected virtual void Awake() {
			// Ensure only one instance exists

			if (instance != null && GetInstanceID() != instance.GetInstanceID()) {
				// Destroys the duplicate's whole GameObject, not just this component.
				GameObject.Destroy(gameObject);
			}
		}
		
		public override void Destroy() {
			base.Destroy();
			// Clears only the reference; instantiated keeps its value until OnDestroy runs.
			instance = null;
		}

		// On destroy

		protected override void OnDestroy() {
			base.OnDestroy();
			instantiated = false;
		}
		
		protected override void OnApplicationQuit() {
			base.OnApplicationQuit();
			destroyed = true;
		}
	}
}
