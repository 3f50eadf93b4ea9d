// Stand-in for Unity's AudioSource and AudioClip: no sound, only the playing state.
namespace UnityEngine {
	public sealed class AudioClip : Object { }

	public sealed class AudioSource : Behaviour {
		bool playing;
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		// 無音なので Stop まで鳴っていることにする
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = clip != null; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { }
	}
}
