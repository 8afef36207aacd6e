/*
 * Stores a CAMERAMOV element: id, time_move and time_rotation come from attributes, while position
 * and rotation are nested POSITION and ROTATION elements deserialized into Unity's Vector3 and
 * Quaternion values.
 */
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// ACCION CAMERA MOV
/// </summary>
[XmlRoot("CAMERAMOV")]
public class Accion_CAMERAMOV : IAccion
{
	#region attributes
	private int _id;
	private float _time_move;
	private float _time_rotation;
	private Vector3 _position;
	private Quaternion _rotation;
	#endregion
	
	#region XML_AtributtesID
	[XmlAttribute("id")]
	public int id
	{
		get {return _id;}
		set {_id = value;}
	}
	#endregion

	#region XML_AtributtesTimeMove
	[XmlAttribute("time_move")]
	public float time_move
	{
		get {return _time_move;}
		set {_time_move = value;}
	}
	#endregion

	#region XML_AtributtesTimeRotation
	[XmlAttribute("time_rotation")]
	public float time_rotation
	{
		get {return _time_rotation;}
		set {_time_rotation = value;}
	}
	#endregion
	
	#region XML_AtributtesPosition
	[XmlElement("POSITION")]
	public Vector3 position
	{
		get {return _position;}
		set {_position = value;}
	}
	#endregion
	
	#region XML_AtributtesRotation
	/// <summary>
	/// If ROTATION is missing, the quaternion stays at its default with all four components zero,
	/// which is not Quaternion.identity.
	/// </summary>
	[XmlElement("ROTATION")]
	public Quaternion rotation
	{
		get {return _rotation;}
		set {_rotation = value;}
	}
	#endregion
}
