// Stand-in for Unity 3's audio: AudioSource plays for its clip's length (unscaled time, as sound is), AudioListener.volume.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		float started = -1;
		public void Play() { started = Time.realtimeSinceStartup; }
		public void Stop() { started = -1; }
		public bool isPlaying
		{
			get { return started >= 0 && clip != null && (loop || Time.realtimeSinceStartup - started < clip.length); }
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}
}
