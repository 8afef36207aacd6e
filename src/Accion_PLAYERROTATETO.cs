/*
 * Holds one PLAYERROTATETO step: a time attribute and a target point read from a lowercase target
 * child element with x, y and z children; if target is absent it stays Vector3.zero.
 */
using System.Xml.Serialization;
using System.Xml;
using UnityEngine;

[XmlRoot("PLAYERROTATETO")]
public class Accion_PLAYERROTATETO : IAccion
{
    private int _id;
    private float _time;
    private Vector3 _target;

    [XmlAttribute("id")]
    public int id
    {
        get { return _id; }
        set { _id = value; }
    }

    [XmlAttribute("time")]
    public float time
    {
        get { return _time; }
        set { _time = value; }
    }
    [XmlElement("target")]
    public Vector3 target
    {
        get { return _target; }
        set { _target = value; }
    }
}
