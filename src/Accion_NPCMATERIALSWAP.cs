/*
 * Stores an NPCMATERIALSWAP element: id, materialName and npcName are XML attributes held in
 * backing fields.
 */
using System.Xml.Serialization;

/// <summary>
/// ACCION NPC MATERIAL SWAP
/// </summary>
[XmlRoot("NPCMATERIALSWAP")]
public class Accion_NPCMATERIALSWAP : IAccion
{
	#region attributes
	private int _id;
	private string _materialName;
	private string _npcName;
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
	
	#region XML_AtributtesNpcName
	/// <summary>
	/// npcName and materialName are separate strings, each null when its attribute is absent; this
	/// class does not relate them.
	/// </summary>
	[XmlAttribute("npcName")]
	public string npcName
	{
		get {return _npcName;}
		set {_npcName = value;}
	}
	#endregion
}
