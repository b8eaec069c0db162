// Stand-in for Unity's audio (UnityEngine): clips are blank placeholders, and what plays is printed.
namespace UnityEngine {
	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
			Debug.Log("[music] " + clip.name + (loop ? " (loop)" : ""));
		}

		public void Stop() {
			if (isPlaying) {
				Debug.Log("[music] stop");
			}
			isPlaying = false;
		}

		public void Pause() {
			if (isPlaying) {
				Debug.Log("[music] pause");
			}
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale) { Debug.Log("[sound] " + clip.name); }
	}

	public static class Resources {
		// Every sound is a blank placeholder named after its path.
		public static Object Load(string path) { return new AudioClip { name = path.Substring(path.LastIndexOf('/') + 1) }; }
	}
}
