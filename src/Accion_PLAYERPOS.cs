/*
 * Holds one PLAYERPOS step: an id attribute plus POSITION and ROTATION child elements, read
 * through the public x, y, z (and w) fields of Vector3 and Quaternion.
 */
using System.Xml.Serialization;
using System.Xml;
using UnityEngine;

[XmlRoot("PLAYERPOS")]
public class Accion_PLAYERPOS : IAccion
{
    private int _id;
    private Vector3 _position;
    private Quaternion _rotation;

    [XmlAttribute("id")]
    public int id
    {
        get { return _id; }
        set { _id = value; }
    }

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
