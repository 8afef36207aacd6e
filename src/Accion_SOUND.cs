/*
 * Holds one SOUND step: a soundName attribute plus a POSITION and a ROTATION child element.
 */
using System.Xml.Serialization;
using System.Xml;
using UnityEngine;

[XmlRoot("SOUND")]
public class Accion_SOUND : IAccion
{
    private int _id;
    private string _soundName;
    private Vector3 _position;
    private Quaternion _rotation;


    [XmlAttribute("id")]
    public int id
    {
        get { return _id; }
        set { _id = value; }
    }

    [XmlAttribute("soundName")]
    public string soundName
    {
        get { return _soundName; }
        set { _soundName = value; }
    }

    /// <summary>
    /// If it is left out, POSITION keeps Vector3.zero and ROTATION a quaternion of all zeros.
    /// </summary>
    [XmlElement("POSITION")]
    public Vector3 position
    {
        get { return _position; }
        set { _position = value; }
    }

    [XmlElement("ROTATION")]
    public Quaternion rotation
    {
        get { return _rotation; }
        set { _rotation = value; }
    }
}
