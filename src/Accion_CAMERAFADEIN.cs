/*
 * Keeps a CAMERAFADEIN element's id attribute and its time value; unlike id, time is read from a
 * nested <time> child element, not from an attribute.
 */
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// ACCION CAMERA FADE IN
/// </summary>
[XmlRoot("CAMERAFADEIN")]
public class Accion_CAMERAFADEIN : IAccion
{
	#region attributes
	private int _id;
	private float _time;
	#endregion
	
	#region XML_AtributtesID
	[XmlAttribute("id")]
	public int id
	{
		get {return _id;}
		set {_id = value;}
	}
	#endregion
	
	#region XML_AtributtesTime
	[XmlElement("time")]
	public float time
	{
		get {return _time;}
		set {_time = value;}
	}
	#endregion
}
