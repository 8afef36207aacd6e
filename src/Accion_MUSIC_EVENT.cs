/*
 * Forwards a MUSIC_EVENT element to the cut-scene manager: mute arrives as a child element, while
 * id and indexMusic are attributes.
 */
using System.Xml.Serialization;

/// <summary>
/// ACCION MUSIC EVENT
/// </summary>
[XmlRoot("MUSIC_EVENT")]
public class Accion_MUSIC_EVENT : IAccion
{
	#region attributes
	private int _id;
	private int _indexMusic;
	private bool _mute;
	#endregion
	
	#region XML_AtributtesID
	[XmlAttribute("id")]
	public int id
	{
		get {return _id;}
		set {_id = value;}
	}
	#endregion


	#region XML_AtributtesMute
	[XmlElement("mute")]
	public bool mute
	{
		get {return _mute;}
		set {_mute = value;}
	}
	#endregion

	#region XML_AtributtesIndex
	[XmlAttribute("indexMusic")]
	public int indexMusic
	{
		get {return _indexMusic;}
		set {_indexMusic = value;}
	}
	#endregion

	public void Run(CutSceneManager cutScenemanager)
	{
		// The flag goes first and the index second; indexMusic is 0 when its attribute is absent.
		cutScenemanager.Music_Event(_mute, _indexMusic);
	}
}
