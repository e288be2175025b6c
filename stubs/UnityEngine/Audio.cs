// Stand-in for UnityEngine.AudioSource and AudioClip (Unity engine): inert, no sound device.
namespace UnityEngine
{
	public sealed class AudioClip : Object { }

	/// <summary>Plays nothing; isPlaying holds from Play to Pause or Stop.</summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float spatialBlend { get; set; }
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
		public void Pause() => isPlaying = false;
		public void Stop() => isPlaying = false;
	}
}
