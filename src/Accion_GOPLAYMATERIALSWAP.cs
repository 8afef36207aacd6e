/*
 * Stores a GOPLAYMATERIALSWAP element: id, materialName and name all come from XML attributes.
 */
using System.Xml.Serialization;

/// <summary>
/// ACCION GOPLAY MATERIAL SWAP
/// </summary>
[XmlRoot("GOPLAYMATERIALSWAP")]
public class Accion_GOPLAYMATERIALSWAP : IAccion
{
	#region attributes
	private int _id;
	private string _materialName;
	private string _name;
	#endregion
	
	#region XML_AtributtesID
	[XmlAttribute("id")]
	public int id
	{
		get {return _id;}
		set {_id = value;}
	}
	#endregion
	
	#region XML_AtributtesMaterialName
	[XmlAttribute("materialName")]
	public string materialName
	{
		get {return _materialName;}
		set {_materialName = value;}
	}
	#endregion
	
	#region XML_AtributtesGoName
	/// <summary>
	/// XmlSerializer uses the name given in the attribute, not the region label, so the XML must
	/// say name="..." for this value.
	/// </summary>
	[XmlAttribute("name")]
	public string name
	{
		get {return _name;}
		set {_name = value;}
	}
	#endregion
}
