/*
 * Holds one WAIT step, whose only data besides id is a time attribute that stays 0 when absent.
 */
using System.Xml.Serialization;
using System.Xml;
using UnityEngine;

[XmlRoot("WAIT")]
public class Accion_WAIT : IAccion
{
    private int _id;
    private float _time;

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
}
