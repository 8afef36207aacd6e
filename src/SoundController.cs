/*
 * Plays named sound clips by spawning a SoundEmitter prefab for each play. Play(name) and
 * Play(index) both end by assigning indexPlaying, whose setter starts the PlayAudio coroutine, so
 * that assignment alone triggers playback after the entry's delay at this object's position.
 * PlayAt spawns at a given pose with no delay. Awake first fills empty names from the clip names.
 */
using UnityEngine;
using System.Collections;

public class SoundController : MonoBehaviour
{
	public Transform soundEmitterPrefab;
	public AudioFile[] audios;

	private int _indexPlaying;
	public float soundVolumen =1.0f;

	protected void Awake() {
		
		_indexPlaying = -1;
		for (int i=0; i<audios.Length; ++i) {
			// Entries sharing a name form a set of variants that Play(name) picks from at random.
			if (audios[i].name == "")
			{
				audios[i].name = audios[i].file.name;
			}
		}
	}

	public bool Play(string audio_name) {
		bool found = false;
		
		int[] indices = new int[0];
		for (int i=0; i<audios.Length; ++i) {
			if (audios[i].name == audio_name) {
				int size = indices.Length;
				int[] tmp = new int[size+1];
				indices.CopyTo(tmp, 0);
				tmp[size] = i;
				indices = tmp;
				found = true;
			}
		}
		
		if (found) {
			int size = indices.Length;
			
			float rnd = Random.value;
			// Random.value can be 1, so the product is clamped: with 3 matches, 1.0 * 3 = 3
			// becomes index 2.
			int index = Mathf.Min((int)(rnd*size), size-1);
			
			indexPlaying = indices[index];
		} else {
			Debug.LogError("((.))"+this.gameObject.name+"SoundController:No audio %"+audio_name+"%" );
		}
		
		return found;
	}

	public bool PlayAt(string audio_name, Vector3 position, Quaternion rotation) {
		
		int i = 0;
		bool found = false;
		// Only the first entry with the name is used here.
		while (!found && i<audios.Length) {
			if (audios[i].name == audio_name) {
				found = true;
			} else {
				++i;
			}
		}

		if (found) {
			Transform soundEmitter = Instantiate(soundEmitterPrefab, position, rotation) as Transform; 
			SoundEmitter soundEmitter_script = soundEmitter.GetComponent(typeof(SoundEmitter)) as SoundEmitter;
			soundEmitter_script.Play(audios[i].file, soundVolumen);
		}
		
		return found;
	}

	public bool Play(int index) {
		if (index < audios.Length && index>=0) {
			indexPlaying = index;
			return true;
		}
		return false;
	}

	public int indexPlaying
	{
		get { return _indexPlaying; }
		set { 
			_indexPlaying = value;
			StartCoroutine(PlayAudio(_indexPlaying));

		}
	}

	public IEnumerator PlayAudio(int index){
		if (audios[index].delay > 0f) {
			yield return new WaitForSeconds(audios[index].delay);
		}
		Transform soundEmitter = Instantiate(soundEmitterPrefab, transform.position, Quaternion.identity) as Transform; 
		SoundEmitter soundEmitter_script = soundEmitter.GetComponent(typeof(SoundEmitter)) as SoundEmitter;
		soundEmitter_script.Play(audios[index].file, soundVolumen);
	}

	public int Length {
	    get { return audios.Length; }
	}
	public void SetVol(int vol){
		// Steps of tenths: 7 gives 0.7.
		this.soundVolumen = vol / 10f;

	}
}
