namespace CraftingDead
{
	using UnityEngine;

	/// <summary>
	/// What the player sees when hurt: a red flash, arrows towards the attacker, a shake of the
	/// head, and on death a dark overlay with the head tipping over.
	/// </summary>
	public class CPainHUD : CMonoBehaviour
	{
		#region Nested types
		/// <summary>
		/// A damped shake of the head. The head's turn away from rest follows a fading wave, and
		/// each read of shakeOffset gives the turn since the last read, so the reads add up to
		/// zero once the shake is over.
		/// </summary>
		public class CShakeController
		{
			private Vector2 amplitude;

			private float duration = 1f;

			private float startTime = float.MinValue;

			private Vector2 lastShift;

			/// <summary>
			/// Turn since the last read in degrees: x yaw, y pitch.
			/// </summary>
			public Vector2 shakeOffset
			{
				get
				{
					Vector2 shift = this.GetShift();
					Vector2 offset = shift - this.lastShift;
					this.lastShift = shift;
					return offset;
				}
			}

			/// <summary>
			/// Starts a shake of pAmplitude degrees that fades out over pDuration seconds.
			/// </summary>
			public void Shake(Vector2 pAmplitude, float pDuration)
			{
				this.amplitude = pAmplitude;
				this.duration = pDuration;
				this.startTime = Time.time;
			}

			/// <summary>
			/// Turn away from rest now: two waves that fade to nothing.
			/// </summary>
			private Vector2 GetShift()
			{
				float t = (Time.time - this.startTime) / this.duration;
				return t >= 1f ? Vector2.zero : this.amplitude * (Mathf.Sin(t * 4f * Mathf.PI) * (1f - t));
			}
		}
		#endregion

		#region Private fields
		[SerializeField]
		[Tooltip("Full-screen red tint shown after a hit")]
		private Texture2D painTexture;

		[SerializeField]
		[Tooltip("Marker drawn towards the attacker")]
		private Texture2D arrowTexture;

		[SerializeField]
		[Tooltip("Full-screen overlay while dead")]
		private Texture2D deathTexture;

		[SerializeField]
		[Tooltip("Transform that tips over on death (the camera)")]
		private Transform head;

		[SerializeField]
		private float flashTime = 0.5f;

		[SerializeField]
		private float arrowTime = 2f;

		[SerializeField]
		private float shakeTime = 0.4f;

		[SerializeField]
		[Tooltip("Shake in degrees per unit of hit force")]
		private float shakeAngle = 30f;

		[SerializeField]
		[Tooltip("Roll of the head in degrees when dead")]
		private float deathRoll = 80f;

		private float flashStartTime = float.MinValue;

		private Transform inflictor;

		private float inflictorTime = float.MinValue;

		private bool dead;

		private float deadStartTime;
		#endregion

		#region Public fields
		/// <summary>
		/// The head shake that CFPSTouchController adds to the player's turn every frame.
		/// </summary>
		public readonly CShakeController shakeController = new CShakeController();
		#endregion

		#region Public methods
		/// <summary>
		/// Starts the red flash and, when the hit has a source, the arrow towards it.
		/// </summary>
		public void HUDDamageFlash(DamageInfo pDamageInfo)
		{
			this.flashStartTime = Time.time;
			if (pDamageInfo.source != null)
			{
				this.inflictor = pDamageInfo.source;
				this.inflictorTime = Time.time;
			}
		}

		/// <summary>
		/// Shakes the head by the hit's force, first turning away from the side it came from.
		/// </summary>
		public void ShakeWithHead(DamageInfo pDamageInfo)
		{
			float side = 1f;
			if (pDamageInfo.source != null)
			{
				Transform camera = Camera.main.transform;
				side = Vector3.Dot(pDamageInfo.source.position - camera.position, camera.right) > 0 ? -1f : 1f;
			}

			float angle = pDamageInfo.force * this.shakeAngle;
			this.shakeController.Shake(new Vector2(side * angle, angle), this.shakeTime);
		}

		/// <summary>
		/// Draws the red flash, fading out over flashTime. Called from OnGUI.
		/// </summary>
		public void UpdatePainFlash()
		{
			float alpha = 1f - (Time.time - this.flashStartTime) / this.flashTime;
			if (alpha > 0)
			{
				DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.painTexture, alpha);
			}
		}

		/// <summary>
		/// Draws a marker on a ring around the screen centre in the attacker's direction (up is
		/// ahead), fading out over arrowTime. Called from OnGUI.
		/// </summary>
		public void UpdateInflictorArrows()
		{
			float alpha = 1f - (Time.time - this.inflictorTime) / this.arrowTime;
			if (alpha <= 0 || this.inflictor == null)
			{
				return;
			}

			Transform camera = Camera.main.transform;
			Vector3 direction = this.inflictor.position - camera.position;
			Vector3 forward = camera.forward;
			forward.y = 0;
			float angle = Mathf.Atan2(Vector3.Dot(direction, camera.right), Vector3.Dot(direction, forward));
			float radius = Screen.height / 4f;
			float size = this.arrowTexture.width;
			Vector2 centre = new Vector2(Screen.width / 2f + Mathf.Sin(angle) * radius, Screen.height / 2f - Mathf.Cos(angle) * radius);
			DrawTexture(new Rect(centre.x - size / 2, centre.y - size / 2, size, size), this.arrowTexture, alpha);
		}

		/// <summary>
		/// Draws the death overlay, fading in over a second. Called from OnGUI.
		/// </summary>
		public void UpdateDeathTexture()
		{
			if (this.dead)
			{
				DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.deathTexture, Mathf.Clamp01(Time.time - this.deadStartTime));
			}
		}

		public void DeadStart()
		{
			this.dead = true;
			this.deadStartTime = Time.time;
		}

		public void DeadStop()
		{
			this.dead = false;
		}

		/// <summary>
		/// Rolls the head sideways by deathRoll in pTime seconds.
		/// </summary>
		public void AnimateDeathRotation(float pTime)
		{
			this.RollHead(this.deathRoll, pTime);
		}

		/// <summary>
		/// Rolls the head back upright in pTime seconds.
		/// </summary>
		public void ResetDeathAnimation(float pTime)
		{
			this.RollHead(0, pTime);
		}
		#endregion

		#region Private methods
		private static void DrawTexture(Rect pRect, Texture pTexture, float pAlpha)
		{
			GUI.color = new Color(1f, 1f, 1f, pAlpha);
			GUI.DrawTexture(pRect, pTexture);
			GUI.color = Color.white;
		}

		private void RollHead(float pRoll, float pTime)
		{
			Vector3 rotation = this.head.localEulerAngles;
			rotation.z = pRoll;
			LeanTween.rotateLocal(this.head.gameObject, rotation, pTime);
		}
		#endregion
	}
}
