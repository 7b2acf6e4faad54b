// Stand-in for the Unity engine's audio and particles (AudioSource, AudioClip, ParticleSystem):
// written for this project from how the game's scripts call them. No sound or particle is made;
// the state (clip, playing) is kept so it can be read back.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		public float maxDistance = 500f;
		public float dopplerLevel = 1f;
		public AudioRolloffMode rolloffMode;
		public bool isPlaying { get; private set; }
		/// <summary>How many times Play was called, for the host to read back.</summary>
		public int plays;

		public void Play () { isPlaying = true; plays++; }
		public void Stop () { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
		public void Clear () { }
	}
}
