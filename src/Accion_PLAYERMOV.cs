/*
 * Holds one PLAYERMOV step: time_move, speed_rotation and animation are attributes, while the
 * position and rotation come from POSITION and ROTATION child elements.
 */
using System.Xml.Serialization;
using System.Xml;
using UnityEngine;

[XmlRoot("PLAYERMOV")]
public class Accion_PLAYERMOV : IAccion
{
    private int _id;
    private string _animation;
    private float _time_move;
    private float _speed_rotation;
    private Vector3 _position;
    private Quaternion _rotation;


    [XmlAttribute("id")]
    public int id
    {
        get { return _id; }
        set { _id = value; }
    }

    /// <summary>
    /// The attribute names keep their underscores, so the XML must use time_move and speed_rotation
    /// exactly as written.
    /// </summary>
    [XmlAttribute("time_move")]
    public float time_move
    {
        get { return _time_move; }
        set { _time_move = value; }
    }
    [XmlAttribute("speed_rotation")]
    public float speed_rotation
    {
        get { return _speed_rotation; }
        set { _speed_rotation = value; }
    }
    [XmlAttribute("animation")]
    public string animation
    {
        get { return _animation; }
        set { _animation = value; }
    }

    /// <summary>
    /// POSITION is read through the x, y and z fields of Vector3; if it is absent, position stays
    /// Vector3.zero.
    /// </summary>
    [XmlElement("POSITION")]
    public Vector3 position
    {
        get { return _position; }
        set { _position = value; }
    }
    /// <summary>
    /// Without a ROTATION element the quaternion stays all zeros rather than the identity.
    /// </summary>
    [XmlElement("ROTATION")]
    public Quaternion rotation
    {
		get{return _rotation;}
        set { _rotation = value; }
    }
}
