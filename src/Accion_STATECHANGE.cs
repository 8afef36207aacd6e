/*
 * Holds one STATECHANGE step: an id and an integer state, both XML attributes; an absent state
 * stays 0.
 */
using System.Xml.Serialization;
using System.Xml;
using UnityEngine;

[XmlRoot("STATECHANGE")]
public class Accion_STATECHANGE : IAccion
{
    private int _id;
    private int _state;

    [XmlAttribute("id")]
    public int id
    {
        get { return _id; }
        set { _id = value; }
    }
    [XmlAttribute("state")]
    public int state
    {
        get { return _state; }
        set { _state = value; }
    }
}
