namespace SolvoTix
{
	using UnityEngine;
	using System;
	
	
	/// <summary>
	/// Utility stuff
	/// </summary>
	public static class CSolvoTix
	{
		/// <summary>
		/// Stored as UTC so that subtracting it from DateTime.UtcNow gives Unix seconds with no
		/// time-zone offset.
		/// </summary>
		private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);		
		
		/// <summary>
		/// One generator for every pick, so picks made in the same instant still differ.
		/// </summary>
		private static readonly System.Random random = new System.Random();
		
		#region Logging and warning methods
		
		/// <summary>
		/// To suppress the message use CDebug methods
		/// Output the message to console and the error file
		/// </summary>
		[System.Obsolete("Pouzivat CDebug.Log()")]
		public static void Log(object pMessage)
		{
		}
		
		/// <summary>
		/// Returns true if the object is null and displays an error message
		/// </summary>
		public static bool TestIsNull(UnityEngine.Object pObject, string pMessageText = "!! Object is null")
		{
			if (pObject == null)
			{
				return (true);
			}
			
			return (false);
		}

		#endregion
		#region PLAYER SETTINGS

		/// <summary>
		/// Release the cursor and restore the mouse pointer
		/// </summary>
		public static void FreedomForCursor()
		{
			Cursor.visible		= true;
			// Passing a null texture restores the default system cursor.
			Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);

			Cursor.lockState = CursorLockMode.None;
		}

		#endregion
		#region TRANSFORMS / GAME OBJECTS

		/// <summary>
		/// Returns a full path to the transform (pCurrent).
		/// </summary>
		public static string GetFullPath(this Transform pCurrent)
		{
			// Recurses once per ancestor. A root "World" with child "Player" gives
			// "/World/Player".
			if (pCurrent.parent == null)
			{				
				return ("/" + pCurrent.name);
			}

			return (pCurrent.parent.GetFullPath() + "/" + pCurrent.name);
		}		

		/// <summary>
		/// Returns the name of the assigned GameObject from the top of the hierarchy 
		/// </summary>
		public static string GetSuperParentPath(this Transform pCurrent)
		{
			// Returns only the root's name, not a path: "Player" under "World" gives "World".
			if (pCurrent.parent == null)
			{				
				return(pCurrent.name);
			}

			return GetSuperParentPath(pCurrent.parent);
		}

		/// <summary>
		/// Returns GameObject at the top of the hierarchy 
		/// </summary>
		public static GameObject GetSuperParentGameObject(this Transform pCurrent)
		{
			if (pCurrent.parent == null)
			{				
				return(pCurrent.gameObject);
			}

			return GetSuperParentGameObject(pCurrent.parent);
		}

		/// <summary>
		/// Returns the component of the GameOBject. If the component is not attached or is deactivated will return null.
		/// </summary>
		public static bool TryGetObjectComponent<T>(GameObject pGo, out T pComponent) where T: MonoBehaviour
		{
			if (pGo == null)
			{
				pComponent	= null;
				
				return (false);
			}
			
			T component = pGo.GetComponent<T>();

			// The implicit bool check treats destroyed objects as missing. isActiveAndEnabled is
			// false when the component is disabled or its GameObject is inactive.
			if (component && component.isActiveAndEnabled)
			{	
				pComponent	= component;

				return (true);
			}		
			
			pComponent		= null;
				
			return (false);
		}

		/// <summary>
		/// Returns the component of the GameOBject. If the component is not attached or is deactivated will return null.
		/// </summary>
		public static bool TryGetObjectComponentInParent<T>(GameObject pGo, out T pComponent) where T: MonoBehaviour
		{
			if (pGo == null)
			{
				pComponent	= null;
				
				return (false);
			}
			
			T component = pGo.GetComponentInParent<T>();

			if (component && component.isActiveAndEnabled)
			{	
				pComponent	= component;

				return (true);
			}		
			
			pComponent		= null;
				
			return (false);
		}

		#endregion
		#region MATH

		/// <summary>
		/// Get UNIX time
		/// </summary>
		public static long GetUnixTime()
		{
			// Convert.ToInt64 rounds to the nearest second, with ties going to even, rather than
			// truncating: 10.5 gives 10 and 11.5 gives 12.
			return Convert.ToInt64((DateTime.UtcNow - epoch).TotalSeconds);
		}

		#region RANDOM ENUM VALUES

		public static T RandomEnumValue<T>() 
		{
			Array array = Enum.GetValues(typeof(T));

			return RandomEnumValue<T>(array);
		}

		public static T RandomEnumValue<T>(Array array) 
		{
			// Enum.GetValues lists aliased names separately, so an aliased value is picked more
			// often. An enum with no members throws here.
			return (T) array.GetValue (random.Next(array.Length));
		}

		/// <summary>
		/// Returns Closest Component - on GO and in Parents
		/// </summary>
		public static T GetClosestComponent<T>(GameObject pObject) where T: Component
		{
			// Checks the object itself first, then its ancestors. Returns null if neither has the
			// component.
			T component		= pObject.GetComponent<T>();

			if (component != null)
			{				
				return component;
			}

			component		= pObject.GetComponentInParent<T>();
						
			return (component);
		}		

		/// <summary>
		/// Returns component of the transform, or if the transform has no component, of its first child with the component 
		/// </summary>
		public static T GetComponentInAllChildren<T>(GameObject pObject) where T: Component		
		{
			T component = pObject.GetComponent<T>();

			if (component == null)
			{
				// Only direct children are searched, in child order, and the first match wins.
				for (int i = 0; i < pObject.transform.childCount; i++)
				{
					component = pObject.transform.GetChild(i).GetComponent<T>();

					if (component != null)
					{
						return component;
					}
				}
			}

			return (component);
		} 

		#endregion
		#region GEOMETRIC

		/// <summary>
		/// Returns TRUE if another transform is within a forward-facing dot product of a root transform
		/// </summary>
		public static bool IsInFront(Transform pRootObject, Transform pOther)
		{
			// The dot product must be strictly positive, so anything at exactly 90° is not in
			// front. A target at the same position normalizes to zero and returns false.
			return Vector3.Dot((pOther.position - pRootObject.position).normalized, pRootObject.forward) > 0;
		}

		/// <summary>
		/// Returns TRUE if another transform is within a forward-facing angle of a root transform
		/// </summary>
		public static bool IsInForwardCone(Transform pRoot, Transform pPoint, float pAngle)
   		{
			Vector3 look= pPoint.position - pRoot.position;
			Vector3 fwd	= pRoot.forward;

            // The comparison is made on the XZ plane only, so height differences are ignored.
            look.y		= fwd.y = 0;

            float angle	= Vector3.Angle(look, fwd);
		
            // pAngle is the full cone angle in degrees: 90 accepts up to 45° either side.
            // Vector3.Angle returns 0 for a zero vector, so a point directly above or below counts
            // as inside.
            if (angle <= pAngle / 2)
            {
				return (true);                
			}

			return false;
		}

		/// <summary>
		/// Remove the vertical component from the vector
		/// </summary>
		public static Vector3 HorizontalVector(Vector3 pValue)
		{
			pValue.y	= 0;

			return (pValue);
		}
		
		/// <summary>
		/// Texture2D to Sprite
		/// </summary>
		public static Sprite Texture2DToSprite(Texture2D pTexture)
		{
			// Uses the whole texture with a centred pivot.
			return Sprite.Create(pTexture, new Rect(0, 0, pTexture.width, pTexture.height), new Vector2(.5f, .5f));
		}

		public static bool IsWithin(this int pValue, int pMinimum, int pMaximum)
		{
			// Both bounds are inclusive: 5.IsWithin(1, 5) is true.
			return pValue >= pMinimum && pValue <= pMaximum;
		}
		#endregion
		#endregion
    }
}
