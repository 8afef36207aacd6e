/*
 * Serializable entry pairing a named audio clip with a delay value.
 */
using UnityEngine;
using System.Xml.Schema;
using System.Xml.Serialization;
[System.Serializable]
public class AudioFile
{
	public string name;
	public AudioClip file;
	public float delay;
}
