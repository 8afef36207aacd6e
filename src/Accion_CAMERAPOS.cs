/*
 * Reads a CAMERAPOS element: an id attribute plus POSITION and ROTATION child elements that become
 * a Unity Vector3 and Quaternion.
 */
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// ACCION CAMERA POS
/// </summary>
[XmlRoot("CAMERAPOS")]
public class Accion_CAMERAPOS : IAccion
{
	#region attributes
	private int _id;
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
	/// An absent ROTATION element leaves every quaternion component at zero.
	/// </summary>
	[XmlElement("ROTATION")]
	public Quaternion rotation
	{
		get {return _rotation;}
		set {_rotation = value;}
	}
	#endregion
}
