/*
 * Carries a CAMERAANIM element's four attributes, id, name, animation and enabled, in backing
 * fields, with no behaviour of its own.
 */
using System.Xml.Serialization;

/// <summary>
/// ACCION CAMERA ANIM
/// </summary>
[XmlRoot("CAMERAANIM")]
public class Accion_CAMERAANIM : IAccion
{
	#region attributes
	private int _id;
	private bool _enabled;
	private string _name;
	private string _animation;
	#endregion
	
	#region XML_AtributtesID
	[XmlAttribute("id")]
	public int id
	{
		get {return _id;}
		set {_id = value;}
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
	
	#region XML_AtributtesAnimation
	[XmlAttribute("animation")]
	public string animation
	{
		get {return _animation;}
		set {_animation = value;}
	}
	#endregion
	
	#region XML_AtributtesEnabled
	/// <summary>
	/// Properties are declared in a different order from the fields, which is harmless because
	/// XmlSerializer matches attributes by name.
	/// </summary>
	[XmlAttribute("enabled")]
	public bool enabled
	{
		get {return _enabled;}
		set {_enabled = value;}
	}
	#endregion
}
