/*
 * Stores a DIALOGO element: eight attributes (id, npcName, pregunta, indexTalk, animationName,
 * blending, numDialogo, totDialogo) are read by XmlSerializer into backing fields, and the class
 * defines no method that acts on them.
 */
using System.Xml.Serialization;

/// <summary>
/// ACCION DIALOGO
/// </summary>
[XmlRoot("DIALOGO")]
public class Accion_DIALOGO : IAccion
{
	#region attributes
	private int _id;
	private string _npcName;
	private string _pregunta;
	private string _animationName;
	private int _indexTalk;
	private int _numDialogo;
	private int _totDialogo;
	/// <summary>
	/// blending is read with XmlConvert rules, so decimals need a dot whatever the machine's
	/// culture; for example blending="0.3" gives 0.3f.
	/// </summary>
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
	
		#region XML_AtributtesPregunta
	[XmlAttribute("pregunta")]
	public string pregunta
	{
		get {return _pregunta;}
		set {_pregunta = value;}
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
	
	#region XML_AtributtesAnimationName
	[XmlAttribute("animationName")]
	public string animationName
	{
		get {return _animationName;}
		set {_animationName = value;}
	}
	#endregion
	
	#region XML_AtributtesTime
	[XmlAttribute("blending")]
	public float blending
	{
		get {return _blending;}
		set {_blending = value;}
	}
	#endregion
	
	#region XML_AtributtesNumDialogo
	[XmlAttribute("numDialogo")]
	public int numDialogo
	{
		get {return _numDialogo;}
		set {_numDialogo = value;}
	}
	#endregion

	#region XML_AtributtesTotDialogo
	/// <summary>
	/// numDialogo and totDialogo are independent ints; the class does not check that numDialogo
	/// stays within totDialogo.
	/// </summary>
	[XmlAttribute("totDialogo")]
	public int totDialogo
	{
		get {return _totDialogo;}
		set {_totDialogo = value;}
	}
	#endregion
}
