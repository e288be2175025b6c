namespace SolvoTix {

	using UnityEngine;

	
	/// <summary>
	/// Singleton with DontDestroyOnLoad() attribute
	/// Note - These are needed as special template if you want to use "static variables" => These data won't disapper over different scenes!
	/// </summary>
	public class MonoSingletonPersistent<T> : IMonoSingleton where T : IMonoSingleton {
		protected static T	_instance;

		bool	isSetDontDestroy;
		
		// Test for at least single instance

		public static bool IsNull {
			get {
				if (_instance == null) {
					return true;
				}
				
				// Also true after quit starts, even while the object still exists.
				if (isQuitingS) {
					return true;
				}
				
				return false;
			}
		}
		
		// Returns an instance of the object - it may already been there, or creates a new one if the singleton does not exist (i.e "lazy initiliazer")

		public static T Instance {
			get {
				return GetInstance();
			}
		}

		public static T GetInstance()
		{
			// Test for at least single instance

			if (isQuitingS) {
				return null;
			}
			
			if (_instance == null) {
				// OnLoaded runs only for a newly created instance. A found one does not get it.
				_instance = FindObjectOfType(typeof(T)) as T;

				if (_instance == null) {
					// Path

					string path = "#" + (typeof(T)).ToString();
					string name = "#(SP)" + (typeof(T)).ToString();

					GameObject	go	= Prefabs.LoadInternal(path);

					if (go == null) {
						go				= new GameObject(name);
						// AddComponent runs Awake immediately, which already sets _instance to
						// this same component.
						_instance		= go.AddComponent<T>();
					}
					else {
						go.name			= name;
						_instance		= go.GetComponent<T>();
					}
					
					_instance.OnLoaded();
				}
			}

			return _instance;
		}
		
		public override void OnLoaded() {
		}

		// Awake		
		
		protected virtual void Awake() {
			// Don't destroy on load

			DontDestroyOnLoad(gameObject);
			// DontDestroyOnLoad is applied before the duplicate check, so a duplicate is also
			// moved before being destroyed.
			isSetDontDestroy = true;


			// Pokud uz neexistuje, tak nastavit referenci na aktualni positionod

			if (_instance == null) {
				_instance	= this as T;
			} else {
				GameObject.Destroy(gameObject);
			}
		}

		// Destroy
		
		public override void Destroy() {
			base.Destroy();

			if (gameObject != null) {
				GameObject.Destroy(gameObject);
			}

			_instance = null;
		}


		// On destroy
		
		protected override void OnDestroy() {
			base.OnDestroy();

			// Only the live instance clears the reference, so destroying a duplicate leaves it
			// intact.
			if (_instance == (this as T)) {
				_instance = null;
			}
		}
		
		public static bool MakeSureExists() {
			// Returns false after quit starts, or when no instance could be obtained.
			if (MonoSingletonPersistent<T>.GetInstance() == null) {
				return false;
			}

			return true;
		}
	}

}
