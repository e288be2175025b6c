/*
 * Base component that records application quit per instance and in a shared static flag, with
 * empty virtual destroy hooks.
 */
using System;
using UnityEngine;

namespace SolvoTix {
	/// <summary>
	/// Parent for the any extended component 
	/// </summary>
	[Serializable]
	public class MonoBehaviourBase: MonoBehaviour {
		public static bool isQuitingS = false;
		
		bool _isQuiting;
		
		protected bool isQuiting {
			get {
				return _isQuiting;
			}
			private set {
				// One instance quitting sets isQuitingS for every reader.
				isQuitingS = _isQuiting = value;
			}
			
		}
		
		public virtual void Destroy() {
		}
		
		protected virtual void OnDestroy() {
		}

		protected virtual void OnApplicationQuit() {
			isQuiting	= true;
		}
	}
}
