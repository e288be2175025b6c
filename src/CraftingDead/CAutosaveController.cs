namespace CraftingDead
{
	using SolvoTix;

	using UnityEngine;

	/// <summary>
	/// Once started, saves the world, the player and the NPCs after every interval of unpaused
	/// play. Chunks save themselves when they change.
	/// </summary>
	public class CAutosaveController : CMonoBehaviour
	{
		#region Private fields
		[SerializeField]
		[Tooltip("Seconds of play between saves")]
		private float interval = 60f;

		private bool running;

		private float time;
		#endregion

		#region Public methods
		/// <summary>
		/// Starts counting towards the first save; called once the world is ready.
		/// </summary>
		public void StartTimer()
		{
			this.running = true;
			this.time = 0;
		}
		#endregion

		#region Private methods
		private void Update()
		{
			if (!this.running || MonoSingleton<CInGameController>.Instance.paused)
			{
				return;
			}

			this.time += Time.deltaTime;
			if (this.time >= this.interval)
			{
				this.time = 0;
				MonoSingletonPersistent<CCraftingDead>.Instance.storage.SaveGame();
			}
		}
		#endregion
	}
}
