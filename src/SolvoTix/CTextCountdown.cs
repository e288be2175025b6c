/*
 * Shows a seconds countdown in a Text component, updating once per second through a timer
 * extension and invoking countDownFinished when it reaches zero. With once set it starts a single
 * time in Start; otherwise it restarts from the serialized seconds each time the object is
 * enabled. actualSeconds holds the remaining time and keeps it after Stop.
 */
using System;
using System.Collections;
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Events;

namespace SolvoTix {
	[RequireComponent(typeof(Text))]
	public class CTextCountdown : MonoBehaviour {
		[SerializeField]
		private int seconds = 0;
		[SerializeField]
		private UnityEvent countDownFinished;
		private Text _textComponent;
		[SerializeField]
		private string format = "{1:00}:{2:00}:{3:00}";
		[SerializeField]
		private bool once = true;
		private IEnumerator timer;

		public bool counting { get; private set; }
		public int actualSeconds { get; private set; }

		private Text textComponent {
			get {
				if (this._textComponent == null) {
					this._textComponent = gameObject.GetComponent<Text>();
				}

				return this._textComponent;
			}
		}

		void Start(){
			if (once) {
				Start (seconds);
			}
		}

		void OnEnable(){
			if (!once) {
				// A hide stopped the timer with the object's coroutines, so counting is cleared.
				counting = false;
				Start(seconds);
			}
		}

		public void Start(int pSeconds){
			if (pSeconds <= 0 || counting == true) return;
			// Also overwrites the serialized seconds, so a later OnEnable restart uses this value.
			actualSeconds = seconds = pSeconds;

			counting = true;
			timer = this.Timer(TimerUpdate, 0.0f, 1.0f, true);
		}

		void TimerUpdate(){
			// For 3725 seconds the default format gives 01:02:05; zero is displayed before the
			// timer stops and the event fires.
			TimeSpan t = TimeSpan.FromSeconds(actualSeconds);
			textComponent.text = string.Format(format, t.Days, t.Hours, t.Minutes, t.Seconds, t.Milliseconds); 
			if (actualSeconds == 0) {
				counting = false;
				this.StopTimer(timer);
				if (countDownFinished != null) {
					countDownFinished.Invoke();
				}
			}else{
				// A stopped countdown keeps its remaining time instead of decrementing.
				if (!counting) return;
				actualSeconds--;
			}
		}

		/// <summary>
		/// Stop countdown, but keeps actual time.
		/// </summary>
		public void Stop(){
			if (counting) this.StopTimer(timer);
			counting = false;
		}
	}
}
