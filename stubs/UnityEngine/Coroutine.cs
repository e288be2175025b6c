// Stand-in for UnityEngine coroutines (YieldInstruction, Coroutine, WaitForSeconds) and invokes (Unity engine): plain, headless.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	/// <summary>Yielded from a coroutine: waits that many seconds of scaled time; may be reused.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running coroutine; yielding it waits until it ends.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly IEnumerator routine;
		internal readonly MonoBehaviour owner;
		internal bool done;
		/// <summary>Frame of the last step, game time to resume at, coroutine to wait for.</summary>
		internal int frame;
		internal double resumeAt;
		internal Coroutine waitFor;

		internal Coroutine(IEnumerator pRoutine, MonoBehaviour pOwner)
		{
			routine = pRoutine;
			owner = pOwner;
		}
	}

	/// <summary>A pending Invoke or InvokeRepeating (repeatRate &lt; 0: once).</summary>
	internal sealed class Invocation
	{
		internal readonly MonoBehaviour owner;
		internal readonly string name;
		internal readonly float rate;
		internal double at;
		internal bool done;

		internal Invocation(MonoBehaviour pOwner, string pName, float pTime, float pRate)
		{
			owner = pOwner;
			name = pName;
			at = Time.now + pTime;
			rate = pRate;
		}
	}
}
