/*
 * Holds one STATEPLAY step with the same shape as STATECHANGE: integer id and state attributes,
 * each 0 when absent.
 */
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("STATEPLAY")]
public class Accion_STATEPLAY : IAccion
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
