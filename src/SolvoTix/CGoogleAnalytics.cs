using UnityEngine;

namespace SolvoTix {
	/// <summary>
	/// Sends screen hits and events to the analytics tracker.
	/// </summary>
	public class CGoogleAnalytics : MonoSingletonPersistent<CGoogleAnalytics> {
		/// <summary>
		/// Sends the first-start event.
		/// </summary>
		public void FirstStartGameHit() {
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
