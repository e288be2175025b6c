/*
 * Blinks a UI Image by tweening its alpha with LeanTween between minAlpha and the image's original
 * alpha. StartBlinking records the original alpha once, then SetMinAlpha and SetMaxAlpha start
 * each other through completion callbacks until the count runs out or StopBlinking clears the
 * active flag. StopBlinking and Reset write the original alpha back directly.
 */
using UnityEngine;
	using UnityEngine.UI;

namespace SolvoTix {
	[RequireComponent(typeof(RectTransform))]
	public class CAlphaAnimationComponent : MonoBehaviour {
		[SerializeField]
		private float deltaTime = 1.0f;
		[SerializeField]
		private float minAlpha = 0f;
		private float defaultAlpha;
		/// <summary>
		/// Number of fade-out and fade-in cycles; a negative value blinks until stopped and zero
		/// makes StartBlinking do nothing.
		/// </summary>
		public int counter = -1;
		private int actualCounter;
		private bool inited = false;
		private bool active = false;

		private RectTransform _rectTransform;
		private Image _image;

		private RectTransform rectTransform {
			get {
				if (this._rectTransform == null) {
					this._rectTransform = gameObject.GetComponent<RectTransform>();
				}

				return this._rectTransform;
			}
		}

		private Image image {
			get {
				if (this._image == null) {
					this._image = gameObject.GetComponent<Image>();
				}

				return this._image;
			}
		}

		void Start () {
			StartBlinking();
		}

		public void StartBlinking(){
			StartBlinking(this.counter);
		}

		public void StartBlinking(int count){
			if (count == 0) return;
			if (active) return;

			if (!inited) {
				// The original alpha is captured only on the first start, so later starts fade
				// back to that value.
				defaultAlpha = image.color.a;
				inited = true;
			}

			actualCounter = count;
			active = true;
			Reset();
			SetMinAlpha();
		}

		public void StopBlinking(){
			active = false;
			LeanTween.cancel(gameObject, false);
			Reset();
		}
			
		void SetMinAlpha(){	
			if (active && actualCounter != 0) {
				LeanTween.alpha(rectTransform, minAlpha, deltaTime).setOnComplete(SetMaxAlpha).init();
				// Only a positive count is decremented, so a negative count never reaches zero;
				// with count 2 this runs twice and the following SetMaxAlpha takes the else
				// branch.
				if (actualCounter > 0) --actualCounter;		
			}						
		}

		void SetMaxAlpha(){	
			if (active && actualCounter != 0) {
				LeanTween.alpha(rectTransform, defaultAlpha, deltaTime).setOnComplete(SetMinAlpha).init();
			} else {
				// Final fade back in has no callback, so the chain ends here, and clearing active
				// lets StartBlinking run again.
				LeanTween.alpha(rectTransform, defaultAlpha, deltaTime).init();	
				active = false;			
			}
		}

		public void Reset(){
			if (!inited) return;
			Color color = image.color;
			color.a = defaultAlpha;
			image.color = color;
		}

	}
}
