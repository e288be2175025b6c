namespace CraftingDead
{
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// Shows the health of the block or NPC under the cross-hair over its maximum; after a hit the
	/// bar slides to the new value.
	/// </summary>
	public class CHealthSlider : CMonoBehaviour
	{
		#region Private fields
		[SerializeField]
		[Tooltip("The health bar")]
		private Slider slider;

		[SerializeField]
		[Tooltip("Seconds the bar takes to reach the new health after a hit")]
		private float animationTime = 0.2f;

		private CDamageHandler target;

		/// <summary>
		/// Health per second the bar moves at.
		/// </summary>
		private float speed;
		#endregion

		#region Public methods
		/// <summary>
		/// Shows the target's health over its maximum; while the bar slides it is left alone.
		/// </summary>
		public void ShowSlider(CDamageHandler pDamageHandler)
		{
			if (this.target != pDamageHandler)
			{
				this.target = pDamageHandler;
				this.slider.maxValue = pDamageHandler.maxHealth;
				this.speed = 0;
			}

			if (this.speed == 0)
			{
				this.slider.value = pDamageHandler.health;
			}

			this.slider.gameObject.SetActive(true);
		}

		public void HideSlider()
		{
			this.slider.gameObject.SetActive(false);
		}

		/// <summary>
		/// After a hit the bar slides from where it is to the target's health in animationTime.
		/// </summary>
		public void AnimateSlider(CDamageHandler pDamageHandler)
		{
			if (this.target != pDamageHandler)
			{
				this.ShowSlider(pDamageHandler);
			}

			this.speed = Mathf.Abs(this.slider.value - pDamageHandler.health) / this.animationTime;
		}
		#endregion

		#region Private methods
		private void Update()
		{
			if (this.speed > 0)
			{
				this.slider.value = Mathf.MoveTowards(this.slider.value, this.target.health, this.speed * Time.deltaTime);
				if (this.slider.value == this.target.health)
				{
					this.speed = 0;
				}
			}
		}
		#endregion
	}
}
