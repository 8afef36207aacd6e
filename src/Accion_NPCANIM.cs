/*
 * Stores an NPCANIM element: id, npcName, animation and blending are all XML attributes held in
 * backing fields, with no method to act on them.
 */
using System.Xml.Serialization;

/// <summary>
/// ACCION NPC ANIM
/// </summary>
[XmlRoot("NPCANIM")]
public class Accion_NPCANIM : IAccion
{
	#region attributes
	private int _id;
	private string _npcName;
	private string _animation;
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
	/// XmlSerializer reads this float with culture-independent rules, so "0.25" gives 0.25f on any
	/// system.
	/// </summary>
	[XmlAttribute("blending")]
	public float blending
	{
		get {return _blending;}
		set {_blending = value;}
	}
	#endregion
}
