/*
 * Stores a CUTGAME element: an integer id and a cutGameObject string, both taken from XML
 * attributes; cutGameObject is null when its attribute is absent.
 */
using System.Xml.Serialization;

/// <summary>
/// ACCION CUT GAME OBJECT
/// </summary>
[XmlRoot("CUTGAME")]
public class Accion_CUTGAME : IAccion
{
	#region attributes
	private int _id;
	private string _cutGameObject;
	#endregion
	
	#region XML_AtributtesID
	[XmlAttribute("id")]
	public int id
	{
		get {return _id;}
		set {_id = value;}
	}
	#endregion
	
	#region XML_AtributtesCUTGAME
	[XmlAttribute("cutGameObject")]
	public string cutGameObject
	{
		get {return _cutGameObject;}
		set {_cutGameObject = value;}
	}
	#endregion
}
