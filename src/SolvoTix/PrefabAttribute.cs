/*
 * Class attribute storing a prefab name and a persistence flag, both fixed at construction and
 * exposed read-only.
 */
using System;

namespace SolvoTix {

	/// <summary>
	/// CLass for identification of Prefabs with different naming convention
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class PrefabAttribute: Attribute {
		readonly string	name;
		readonly bool	persistant;

		/// <summary>
		/// The one-argument form leaves Persistant false.
		/// </summary>
		public PrefabAttribute(string pName) {
			this.name		= pName;
			this.persistant	= false;
		}
		
		public PrefabAttribute(string pName, bool pPersistant) {
			this.name		= pName;
			this.persistant	= pPersistant;
		}
		
		public string Name {
			get {
				return name;
			}
		}
		
		public bool Persistant {
			get {
				return persistant;
			}
		}		
	}

}
