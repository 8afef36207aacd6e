/*
 * Fades one audio source in and out. Play restarts it at zero volume, and Update raises the volume
 * at SpeedIn per second up to 1. Stop makes Update lower it at SpeedOut per second and stop the
 * source at 0. Start calls Play, so the music fades in at once.
 */
using UnityEngine;

public class MusicController : MonoBehaviour
{
	public AudioSource audioSource;
	private float _volumen;
	private bool _play;
	private bool _stop;
	public float SpeedIn = 2;
	public float SpeedOut = 2;
	
	private void Start()
	{
		_play = false;
		_stop = false;
		Play();
	}
	
	public void Play()
	{
		_play = true;
		_stop = false;
		_volumen = 0;
		audioSource.audio.volume = 0;
		audioSource.Play();
	}
	
	public void Stop()
	{
		_play = false;
		_stop = true;
	}
	
	private void Update()
	{
		if (_stop)
		{
			// With SpeedOut 2, a fade from full volume reaches zero in half a second.
			_volumen -= Time.deltaTime * SpeedOut;
			if (_volumen < 0)
			{
				_volumen = 0;
				audioSource.audio.Stop();
			}
			audioSource.audio.volume = _volumen;
			if (_volumen == 0)
			{
				_stop = false;
			}
		}
		else if (_play)
		{
			_volumen += Time.deltaTime * SpeedIn;
			if (_volumen > 1)
			{
				_volumen = 1;
			}
			audioSource.audio.volume = _volumen;
			if (_volumen == 1)
			{
				_play = false;
			}
		}
	}
}
