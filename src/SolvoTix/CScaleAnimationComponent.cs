/*
 * Pulses an object's local scale between its original scale and pulseScale with chained LeanTween
 * tweens, optionally on unscaled time. It starts itself in Start when autoActive is set, and
 * counter gives the number of pulses, with a negative value pulsing until StopPulse. Restarting
 * snaps back to the scale captured on the first start.
 */
using UnityEngine;

using UnityEngine.UI;

namespace SolvoTix {
	public class CScaleAnimationComponent : MonoBehaviour {
		[SerializeField]
		private float deltaTime = 1.0f;
		[SerializeField]
		[Tooltip("Zda se ma animace spustit automaticky na startu")]		
		private bool autoActive = true;
		[Tooltip("Zda ma probihat i kdyz je timescale nule")]		
		[SerializeField]
		private bool ignoreTimescale = false;

		/// <summary>
		/// Absolute target scale, not a multiplier of the original scale.
		/// </summary>
		public Vector3 pulseScale = Vector3.one * 2;
		public int counter = -1;
		private int actualCounter;
		private bool inited = false;
		private bool active = false;

		private Vector3 defaultScale;


		void Start () {
			if (autoActive) {
				StartPulse();
			}
		}

		public void StartPulse(){
			StartPulse(this.counter);
		}

		public void StartPulse(int count){
			if (count == 0) return;
			if (active) return;

			if (!inited) {
				defaultScale = gameObject.transform.localScale;
				inited = true;
			} else {
				// Later starts reset to the first captured scale rather than taking a new one.
				Reset();	
			}	
			
			actualCounter = count;
			active = true;
			PulseUp();
		}

		public void StopPulse(){
			active = false;
			LeanTween.cancel(gameObject, false);
			Reset();
		}
			
		void PulseUp(){			
			if (active && actualCounter != 0) {
				LeanTween.scale(gameObject, pulseScale, deltaTime).setIgnoreTimeScale(ignoreTimescale).setOnComplete(PulseDown).init();
				// Only positive counts decrease; count 3 gives three up-and-down pulses before
				// PulseDown takes the else branch.
				if (actualCounter > 0) --actualCounter;	
			}						
		}

		void PulseDown(){
			if (active && actualCounter != 0) {
				LeanTween.scale(gameObject, defaultScale, deltaTime).setIgnoreTimeScale(ignoreTimescale).setOnComplete(PulseUp).init();
			} else {
				// Uses the ignoreTimescale setting, as the last setIgnoreTimeScale call sets it,
				// and has no callback, so the loop ends and StartPulse can run again.
				LeanTween.scale(gameObject, defaultScale, deltaTime).setIgnoreTimeScale(true).setIgnoreTimeScale(ignoreTimescale).init();
				active = false;			
			}	
		}

		

		public void Reset(){
			if (!inited) return;
			gameObject.transform.localScale = defaultScale;
		}

	}
}
