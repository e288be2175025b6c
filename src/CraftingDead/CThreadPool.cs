namespace CraftingDead
{
	using System;
	using System.Collections.Generic;
	using System.Threading;

	using UnityEngine;

	/// <summary>
	/// Runs queued tasks in order on its own worker threads. A worker is a foreground thread that
	/// ends when the queue is empty, so every queued task runs before the program ends.
	/// </summary>
	public class CThreadPool
	{
		#region Private fields
		private readonly Queue<KeyValuePair<WaitCallback, object>> tasks = new Queue<KeyValuePair<WaitCallback, object>>();

		private readonly int maxThreads;

		private int threads;
		#endregion

		#region Constructors
		/// <summary>
		/// With one thread the tasks run strictly in the order they were queued.
		/// </summary>
		public CThreadPool(int pMaxThreads)
		{
			this.maxThreads = pMaxThreads;
		}
		#endregion

		#region Public methods
		public void QueueTask(WaitCallback pCallback, object pState)
		{
			lock (this.tasks)
			{
				this.tasks.Enqueue(new KeyValuePair<WaitCallback, object>(pCallback, pState));
				if (this.threads < this.maxThreads)
				{
					this.threads++;
					new Thread(this.Work).Start();
				}
			}
		}
		#endregion

		#region Private methods
		private void Work()
		{
			while (true)
			{
				KeyValuePair<WaitCallback, object> task;
				lock (this.tasks)
				{
					if (this.tasks.Count == 0)
					{
						this.threads--;
						return;
					}

					task = this.tasks.Dequeue();
				}

				// A failed task is logged and the worker goes on with the next one.
				try
				{
					task.Key(task.Value);
				}
				catch (Exception e)
				{
					Debug.LogError(e.Message);
				}
			}
		}
		#endregion
	}
}
