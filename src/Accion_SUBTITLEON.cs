/*
 * Holds one SUBTITLEON step: a blending float and an active flag, both read as XML attributes.
 */
using System.Xml.Serialization;
using System.Xml;
using UnityEngine;

[XmlRoot("SUBTITLEON")]
public class Accion_SUBTITLEON : IAccion
{
    private int _id;

    private float _blending;

    private bool _active;


    [XmlAttribute("id")]
    public int id
    {
        get { return _id; }
        set { _id = value; }
    }

    [XmlAttribute("blending")]
    public float blending
    {
        get { return _blending; }
        set { _blending = value; }
    }

    /// <summary>
    /// active accepts only the XML boolean forms true, false, 1 and 0; an absent attribute gives
    /// false.
    /// </summary>
    [XmlAttribute("active")]
    public bool active
    {
        get { return _active; }
        set { _active = value; }
    }
}
