// Stand-in for UnityEngine.Animator (Unity engine): plain, headless; a trigger makes its state current, one second a loop.
namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		int state;
		float stateTime, since, _speed = 1;

		/// <summary>Adds the game time since the last call, times speed.</summary>
		void Advance()
		{
			stateTime += (Time.time - since) * _speed;
			since = Time.time;
		}

		public float speed { get => _speed; set { Advance(); _speed = value; } }

		/// <summary>Makes the state with that hash current from time 0.</summary>
		public void SetTrigger(int id)
		{
			state = id;
			stateTime = 0;
			since = Time.time;
		}

		public void ResetTrigger(int id) { }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			Advance();
			return new AnimatorStateInfo { shortNameHash = state, normalizedTime = stateTime };
		}

		/// <summary>FNV-1a hash of the name.</summary>
		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name) h = (h ^ c) * 16777619;
			return (int)h;
		}
	}

	public struct AnimatorStateInfo
	{
		public int shortNameHash { get; internal set; }
		/// <summary>Seconds in the state times speed; one second is one loop.</summary>
		public float normalizedTime { get; internal set; }
	}
}
