/*
 * Deserializes an ANTORCHA element with two attributes, id and mostrar; mostrar is read as an XML
 * boolean ("true", "false", 1 or 0) and stays false when absent.
 */
using System.Xml.Serialization;

/// <summary>
/// ACCION ANTORCHA
/// </summary>
[XmlRoot("ANTORCHA")]
public class Accion_ANTORCHA : IAccion
{
	#region attributes
	private int _id;
	private bool _mostrar;
	#endregion

	#region XML_AtributtesID
	[XmlAttribute("id")]
	public int id
	{
		get {return _id;}
		set {_id = value;}
	}
	#endregion

	#region XML_AtributtesMostrar
	[XmlAttribute("mostrar")]
	public bool mostrar
	{
		get {return _mostrar;}
		set {_mostrar = value;}
	}
	#endregion
}
