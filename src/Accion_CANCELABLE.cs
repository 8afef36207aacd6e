/*
 * Reads a CANCELABLE element with three attributes: id, a cancelable flag and an integer state.
 */
using System.Xml.Serialization;

/// <summary>
/// ACCION CANCELABLE
/// </summary>
[XmlRoot("CANCELABLE")]
public class Accion_CANCELABLE : IAccion
{
	#region attributes
	private int _id;
	private int _state;
	private bool _cancelable;
	#endregion
	
	#region XML_AtributtesID
	[XmlAttribute("id")]
	public int id
	{
		get {return _id;}
		set {_id = value;}
	}
	#endregion
	
	#region XML_AtributtesCancelable
	[XmlAttribute("cancelable")]
	public bool cancelable
	{
		get {return _cancelable;}
		set {_cancelable = value;}
	}
	#endregion
	
	#region XML_AtributtesState
	/// <summary>
	/// state is a plain int; nothing in this class limits its range or ties it to the cancelable
	/// flag.
	/// </summary>
	[XmlAttribute("state")]
	public int state
	{
		get {return _state;}
		set {_state = value;}
	}
	#endregion
}
