/*
 * Stores the data of an ALERT element read by XmlSerializer: id, title, msg, points and cutAlert
 * each map one XML attribute onto a backing field, and an attribute left out leaves its field at
 * the type default (0 or null).
 */
using System.Xml.Serialization;

/// <summary>
/// ACCION ALERT
/// </summary>
[XmlRoot("ALERT")]
public class Accion_ALERT : IAccion
{
	#region attributes
	private int _id;
	private string _title;
	private string _msg;
	private int _points;
	private Cut.CUTALERT _cutAlert;
	#endregion
	
	#region XML_AtributtesID
	[XmlAttribute("id")]
	public int id
	{
		get {return _id;}
		set {_id = value;}
	}
	#endregion
	
	#region XML_AtributtesTitle
	[XmlAttribute("title")]
	public string title
	{
		get {return _title;}
		set {_title = value;}
	}
	#endregion
	
	#region XML_AtributtesMsg
	[XmlAttribute("msg")]
	public string msg
	{
		get {return _msg;}
		set {_msg = value;}
	}
	#endregion
	
	#region XML_AtributtesPoints
	[XmlAttribute("points")]
	public int points
	{
		get {return _points;}
		set {_points = value;}
	}
	#endregion
	
	#region XML_AtributtesAlert
	/// <summary>
	/// The attribute text must be a value that Cut.CUTALERT can be read from, or deserialization of
	/// the whole element fails.
	/// </summary>
	[XmlAttribute("cutAlert")]
	public Cut.CUTALERT cutAlert
	{
		get {return _cutAlert;}
		set {_cutAlert = value;}
	}
	#endregion
}
