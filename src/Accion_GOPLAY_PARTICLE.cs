/*
 * Reads a GOPLAY_PARTICLE element: id, emit, name and blending are all attributes, and emit is an
 * XML boolean that stays false when omitted.
 */
using System.Xml.Serialization;

/// <summary>
/// ACCION GO PLAY PARTICLE
/// </summary>
[XmlRoot("GOPLAY_PARTICLE")]
public class Accion_GOPLAY_PARTICLE : IAccion
{
	#region attributes
	private int _id;
	private bool _emit;
	private string _name;
	private float _blending;
	#endregion
	
	#region XML_AtributtesID
	[XmlAttribute("id")]
	public int id
	{
		get {return _id;}
		set {_id = value;}
	}
	#endregion

	#region XML_AtributtesEmit
	[XmlAttribute("emit")]
	public bool emit
	{
		get {return _emit;}
		set {_emit = value;}
	}
	#endregion
	
	#region XML_AtributtesName
	[XmlAttribute("name")]
	public string name
	{
		get {return _name;}
		set {_name = value;}
	}
	#endregion
	
	
	#region XML_AtributtesBlending
	/// <summary>
	/// blending is parsed as a float attribute, so blending="1.5" gives 1.5f; when left out it is
	/// 0.
	/// </summary>
	[XmlAttribute("blending")]
	public float blending
	{
		get {return _blending;}
		set {_blending = value;}
	}
	#endregion
}
