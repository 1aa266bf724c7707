// Stand-in for UnityEngine's audio (AudioClip, AudioSource): nothing is heard; Play sets isPlaying until Stop.
namespace UnityEngine {
	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		void OnDisable() { isPlaying = false; }
	}
}
