/*
 * Holds one PARTICLE step: name, duration and blendingOut are attributes, while position and
 * rotation come from POSITION and ROTATION child elements.
 */
using System.Xml.Serialization;
using System.Xml;
using UnityEngine;

[XmlRoot("PARTICLE")]
public class Accion_PARTICLE : IAccion
{
    private int _id;
    private string _name;
    private float _duration;
    private float _blendingOut;
    private Vector3 _position;
    private Quaternion _rotation;


    [XmlAttribute("id")]
    public int id
    {
        get { return _id; }
        set { _id = value; }
    }

    [XmlAttribute("name")]
    public string name
    {
        get { return _name; }
        set { _name = value; }
    }

    [XmlAttribute("duration")]
    public float duration
    {
        get { return _duration; }
        set { _duration = value; }
    }

    [XmlAttribute("blendingOut")]
    public float blendingOut
    {
        get { return _blendingOut; }
        set { _blendingOut = value; }
    }

    /// <summary>
    /// XmlSerializer reads a Vector3 through its public x, y and z fields, so POSITION needs x, y
    /// and z children; any that are missing stay 0.
    /// </summary>
    [XmlElement("POSITION")]
    public Vector3 position
    {
        get { return _position; }
        set { _position = value; }
    }

    /// <summary>
    /// An absent ROTATION leaves a quaternion of four zeros, not the identity rotation.
    /// </summary>
    [XmlElement("ROTATION")]
    public Quaternion rotation
    {
        get { return _rotation; }
        set { _rotation = value; }
    }
}
