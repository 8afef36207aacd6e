/*
 * Reads a GOPLAY element's id, name and animationName attributes into backing fields, without any
 * Run method.
 */
using System.Xml.Serialization;

/// <summary>
/// ACCION GO PLAY
/// </summary>
[XmlRoot("GOPLAY")]
public class Accion_GOPLAY : IAccion
{
	#region attributes
	private int _id;
	private string _name;
	private string _animationName;
	#endregion
	
	#region XML_AtributtesID
	[XmlAttribute("id")]
	public int id
	{
		get {return _id;}
		set {_id = value;}
	}
	#endregion
	
	#region XML_AtributtesAnimationName
	[XmlAttribute("animationName")]
	public string animationName
	{
		get {return _animationName;}
		set {_animationName = value;}
	}
	#endregion
	
	#region XML_AtributtesName
	/// <summary>
	/// name and animationName are independent strings, each null when its attribute is absent.
	/// </summary>
	[XmlAttribute("name")]
	public string name
	{
		get {return _name;}
		set {_name = value;}
	}
	#endregion
}
