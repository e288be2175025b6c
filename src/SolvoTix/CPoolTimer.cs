/*
 * Pooled timer that, once set up through an indexer, waits a delay and then calls an action every
 * pause seconds until a call count is reached or Stop returns the object to CPoolController. Awake
 * deactivates the object, so Update only ticks after Init reactivates it.
 */
using UnityEngine;

namespace SolvoTix {
	public class CPoolTimer : MonoBehaviour {
		private float timer;
		private int currentCount;
		private bool delayPased;

		private System.Action targetAction;
		private int? targetCount;
		private float delay;
		private bool useTimeScale;
		private float pause;

		void Awake() {
			if(this.gameObject.activeSelf)
				this.gameObject.SetActive(false);
		}

		void Update() {
			if (this.delayPased) {
				// Subtracting pause instead of zeroing keeps the overshoot: with pause 0.5 and a
				// timer of 0.52, the next interval starts at 0.02.
				if (this.timer >= this.pause) {
					this.targetAction.Invoke();
					this.currentCount ++;
					// A null count repeats until Stop is called from outside. With delay 2, pause
					// 0.5 and count 3, the action runs about 2, 2.5 and 3 seconds in.
					if (this.targetCount != null && this.currentCount == (int) this.targetCount) {
						this.Stop();
					}
					this.timer -= this.pause;
				}
			} else {
				if (this.timer >= this.delay) {
					this.delayPased = true;
					this.timer = 0;
				}
			}
			this.timer += this.useTimeScale ? Time.deltaTime : Time.unscaledDeltaTime;
		}

		/// <summary>
		/// Each indexer getter reinitialises and activates this instance, so reading the indexer is
		/// what starts the timer.
		/// </summary>
		public CPoolTimer this[System.Action pDelegate, float pDelay, bool pUseTimeScale] {
			get {
				this.Init(pDelegate, pDelay, pUseTimeScale, null, 1);
				return this;
			}
		}

        public CPoolTimer this[System.Action pDelegate, float pDelay, int pCount, float pPause, bool pUseTimeScale] {
			get {
				this.Init(pDelegate, pDelay, pUseTimeScale, pPause, pCount);
				return this;
			}
		}

        public CPoolTimer this[System.Action pDelegate, float pDelay, float pPause, bool pUseTimeScale] {
            get {
				this.Init(pDelegate, pDelay, pUseTimeScale, pPause, null);
                return this;
            }
        }

		public void Stop() {
			MonoSingletonPersistent<CPoolController>.Instance.DestroyX(this.gameObject);
		}

		void Init(System.Action pDelegate, float pDelay, bool pUseTimeScale, float? pPause, int? pCount) {
			this.targetAction = pDelegate;
			this.delay = pDelay;
			this.useTimeScale = pUseTimeScale;
			if (pCount != null) {
				this.targetCount = (int) pCount;
			}else{
				this.targetCount = null;
			}
			// When no pause is passed (the single-shot form), it is 0, so the one call comes right
			// after the delay.
			if (pPause != null) {
                this.pause = (float) pPause;
			}else{
				this.pause = 0;
			}
			this.timer = 0;
			this.currentCount = 0;
			this.delayPased = false;
			this.gameObject.SetActive(true);
		}

	}
}
