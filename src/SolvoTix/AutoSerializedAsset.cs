/*
 * Gives each ScriptableObject subclass one shared copy, loaded on first use from Resources by the
 * type's name and cached in a static field; Instance and GetInstance both return that cached copy.
 */
using UnityEngine;

namespace SolvoTix
{
	/// <summary>
	/// Automatic assets <br />
	/// 
	/// class AutoSerializedAsset : AutoSerializedAsset<AutoSerializedAsset>
	/// </summary>
	public class AutoSerializedAsset<T> : ScriptableObject where T: ScriptableObject
	{
		protected static T _asset;

		public static T Asset {
			get {
				// A failed load leaves the field null, so the next access tries again.
				if (_asset == null) {
					_asset = Resources.Load("WelsarioGames/" + typeof(T).Name, typeof(T)) as T;
				}
				
				return _asset;
			}
		}
		
		public static T AssetAtPath(string pPath) {
			if (string.IsNullOrEmpty(pPath)) {
				return Asset;
			}
			
			// The cache is shared with Asset, so once either getter has loaded a copy, later calls
			// ignore pPath.
			if (_asset == null) {
				pPath	= pPath.Trim('/');
				_asset	= Resources.Load(pPath + "/" + typeof(T).Name, typeof(T)) as T;
			}
			
			return _asset;
		}

		public static T GetInstance()
		{
			return Asset;
		}
		
		public static T Instance
		{
			get {
				return GetInstance();
			}
		}
	}
}
