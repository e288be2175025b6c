using UnityEngine;

namespace SolvoTix {
	/// <summary>
	/// Sends screen hits and events to the analytics tracker.
	/// </summary>
	public class CGoogleAnalytics : MonoSingletonPersistent<CGoogleAnalytics> {
		private const string C_FIRST_START_KEY = "GoogleAnalytics.FirstStart";

		/// <summary>
		/// Sends the first-start event once per install; a PlayerPrefs flag marks it sent.
		/// </summary>
		public void FirstStartGameHit() {
			if (PlayerPrefs.HasKey(C_FIRST_START_KEY)) {
				return;
			}
			PlayerPrefs.SetInt(C_FIRST_START_KEY, 1);
			this.SendLogEvent(new EventHitBuilder()
				.SetEventCategory("Game")
				.SetEventAction("FirstStart")
				.SetEventValue(1));
		}

		public void SendScreenHit(string pScreenName) {
			GoogleAnalyticsTracker.LogScreen(pScreenName);
		}

		public void SendLogEvent(EventHitBuilder pBuilder) {
			GoogleAnalyticsTracker.LogEvent(pBuilder);
		}
	}
}
