/*
 * Stores a CAMTURB element whose id, duration, power, rotation and direction are all XML
 * attributes; rotation here is a single float, not a Quaternion as in the camera move and position
 * data.
 */
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// ACCION CAMERA TURBULANCIA
/// </summary>
[XmlRoot("CAMTURB")]
public class Accion_CAMTURB : IAccion
{
	#region attributes
	private int _id;
	private float _duration;
	private float _power;
	private float _rotation;
	private AnimationPlay.ActionDirection _direction;
	#endregion
	
	#region XML_AtributtesID
	[XmlAttribute("id")]
	public int id
	{
		get {return _id;}
		set {_id = value;}
	}
	#endregion
	
	#region XML_AtributtesDuration
	[XmlAttribute("duration")]
	public float duration
	{
		get {return _duration;}
		set {_duration = value;}
	}
	#endregion
	
	#region XML_AtributtesPower
	[XmlAttribute("power")]
	public float power
	{
		get {return _power;}
		set {_power = value;}
	}
	#endregion
	
	#region XML_AtributtesRotation
	[XmlAttribute("rotation")]
	public float rotation
	{
		get {return _rotation;}
		set {_rotation = value;}
	}
	#endregion
	
	#region XML_AtributtesDirection
	/// <summary>
	/// The direction text is parsed into AnimationPlay.ActionDirection, so it has to match one of
	/// that type's serialized values or deserialization fails.
	/// </summary>
	[XmlAttribute("direction")]
	public AnimationPlay.ActionDirection direction
	{
		get {return _direction;}
		set {_direction = value;}
	}
	#endregion
}
