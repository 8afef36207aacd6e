/*
 * Stores a FEEDBACK element: id, animationName, npcName, npcTexto, feedbacksp, feedbacken,
 * indexTalk and blending all come from XML attributes, and the class only keeps them for other
 * code to read.
 */
using System.Xml.Serialization;

/// <summary>
/// ACCION FEEDBACK
/// </summary>
[XmlRoot("FEEDBACK")]
public class Accion_FEEDBACK : IAccion
{
	#region attributes
	private int _id;
	private string _npcName;
	private string _animationName;
	private string _npcTexto;
	private string _feedbacksp;
	private string _feedbacken;
	private int _indexTalk;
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
	
	#region XML_AtributtesAnimationName
	[XmlAttribute("animationName")]
	public string animationName
	{
		get {return _animationName;}
		set {_animationName = value;}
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
	
	#region XML_AtributtesNpcTexto
	[XmlAttribute("npcTexto")]
	public string npcTexto
	{
		get {return _npcTexto;}
		set {_npcTexto = value;}
	}
	#endregion
	
	#region XML_AtributtesFeedBackSp
	/// <summary>
	/// feedbacksp and feedbacken are two separate strings; either is null when its attribute is
	/// missing, and nothing in this class picks one over the other.
	/// </summary>
	[XmlAttribute("feedbacksp")]
	public string feedbacksp
	{
		get {return _feedbacksp;}
		set {_feedbacksp = value;}
	}
	#endregion
	
	#region XML_AtributtesFeedBackEn
	[XmlAttribute("feedbacken")]
	public string feedbacken
	{
		get {return _feedbacken;}
		set {_feedbacken = value;}
	}
	#endregion
	
	#region XML_AtributtesIndexTalk
	[XmlAttribute("indexTalk")]
	public int indexTalk
	{
		get {return _indexTalk;}
		set {_indexTalk = value;}
	}
	#endregion
	
	#region XML_AtributtesTime
	/// <summary>
	/// blending is a float attribute; an absent one leaves 0, and text that is not a valid XML
	/// number, such as "0,5", makes deserialization fail.
	/// </summary>
	[XmlAttribute("blending")]
	public float blending
	{
		get {return _blending;}
		set {_blending = value;}
	}
	#endregion
}
