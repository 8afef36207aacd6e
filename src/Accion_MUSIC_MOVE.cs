/*
 * Reads a MUSIC_MOVE element (id attribute, <mute> child element), and Run forwards the mute flag
 * unchanged to Music_Move on the cut-scene manager.
 */
using System.Xml.Serialization;

/// <summary>
/// ACCION MUSIC MOVE
/// </summary>
[XmlRoot("MUSIC_MOVE")]
public class Accion_MUSIC_MOVE : IAccion
{
	#region attributes
	private int _id;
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

	public void Run(CutSceneManager cutScenemanager)
	{
		cutScenemanager.Music_Move(_mute);
	}
}
