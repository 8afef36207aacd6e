/*
 * Keeps an NPCANIMSAMPLE element's id, npcName, animation, time and end attributes in backing
 * fields.
 */
using System.Xml.Serialization;

/// <summary>
/// ACCION NPCANIMSAMPLE
/// </summary>
[XmlRoot("NPCANIMSAMPLE")]
public class Accion_NPCANIMSAMPLE : IAccion
{
	#region attributes
	private int _id;
	private string _npcName;
	private string _animation;
	private float _time;
	private bool _end;
	#endregion
	
	#region XML_AtributtesID
	[XmlAttribute("id")]
	public int id
	{
		get {return _id;}
		set {_id = value;}
	}
	#endregion
	
	#region XML_AtributtesNpcName
	[XmlAttribute("npcName")]
	public string npcName
	{
		get {return _npcName;}
		set {_npcName = value;}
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

	#region XML_AtributtesTime
	/// <summary>
	/// time is a float attribute and is 0 when it is left out.
	/// </summary>
	[XmlAttribute("time")]
	public float time
	{
		get {return _time;}
		set {_time = value;}
	}
	#endregion
	
	#region XML_AtributtesEnd
	/// <summary>
	/// end is an XML boolean that accepts true, false, 1 or 0; any other text fails
	/// deserialization, and an absent attribute leaves false.
	/// </summary>
	[XmlAttribute("end")]
	public bool end
	{
		get {return _end;}
		set {_end = value;}
	}
	#endregion
}
