/*
 * Keeps a CHECKPOINT element's id, idCheckPoint and visible attributes in backing fields.
 */
using System.Xml.Serialization;

/// <summary>
/// ACCION CHECKPOINT
/// </summary>
[XmlRoot("CHECKPOINT")]
public class Accion_CHECKPOINT : IAccion
{
	#region attributes
	private int _id;
	private int _idCheckPoint;
	private bool _visible;
	#endregion
	
	#region XML_AtributtesID
	[XmlAttribute("id")]
	public int id
	{
		get {return _id;}
		set {_id = value;}
	}
	#endregion
	
	#region XML_AtributtesIdCheckPoint
	/// <summary>
	/// idCheckPoint is read separately from id, so an element carries two numbers, each 0 when its
	/// attribute is absent.
	/// </summary>
	[XmlAttribute("idCheckPoint")]
	public int idCheckPoint
	{
		get {return _idCheckPoint;}
		set {_idCheckPoint = value;}
	}
	#endregion
	
	#region XML_AtributtesVisible
	[XmlAttribute("visible")]
	public bool visible
	{
		get {return _visible;}
		set {_visible = value;}
	}
	#endregion
}
