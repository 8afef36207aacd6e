/*
 * Stores an NPCMOV element: id, npcName, time_move, speed_rotation and animation are attributes,
 * and position is a nested POSITION element read into a Vector3. The class only keeps these values
 * and has no Run method.
 */
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// ACCION NPC MOV
/// </summary>
[XmlRoot("NPCMOV")]
public class Accion_NPCMOV : IAccion
{
	#region attributes
	private int _id;
	private string _npcName;
	private string _animation;
	private float _time_move;
	/// <summary>
	/// speed_rotation is kept as read; nothing here converts it or relates it to time_move.
	/// </summary>
	private float _speed_rotation;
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
	
		#region XML_AtributtesNpcName
	[XmlAttribute("npcName")]
	public string npcName
	{
		get {return _npcName;}
		set {_npcName = value;}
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
	
		#region XML_AtributtesSpeedrotation
	[XmlAttribute("speed_rotation")]
	public float speed_rotation
	{
		get {return _speed_rotation;}
		set {_speed_rotation = value;}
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

	#region XML_AtributtesPosition
	/// <summary>
	/// Only POSITION has a property here, so a ROTATION element in the input is not read into this
	/// class.
	/// </summary>
	[XmlElement("POSITION")]
	public Vector3 position
	{
		get {return _position;}
		set {_position = value;}
	}
	#endregion
}
