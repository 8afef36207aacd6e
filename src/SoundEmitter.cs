/*
 * Plays one clip on its AudioSource, then destroys its own GameObject once the clip has stopped
 * playing.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundEmitter : MonoBehaviour
{

	private bool started;
	public float volumen = 1.0f;


	public void Play(AudioClip clip) {
	
		Play(clip, 1.0f);

	}
	public void Play(AudioClip clip, float volumen) {


			audio.clip = clip;
			audio.volume = volumen;

			audio.Play();
			started = true;
		
	}
	
	void Update() {
		if (started && !audio.isPlaying) {
		    Destroy(gameObject);
		}

	}
}
