/*
 * Holds one PLAYERANIM step: an animation name and a blending value, both read as XML attributes
 * of the PLAYERANIM element; a missing attribute leaves null or 0.
 */
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("PLAYERANIM")]
public class Accion_PLAYERANIM : IAccion
{
    private int _id;
    private string _animation;
    private float _blending;

    [XmlAttribute("id")]
    public int id
    {
        get { return _id; }
        set { _id = value; }
    }

    [XmlAttribute("animation")]
    public string animation
    {
        get { return _animation; }
        set { _animation = value; }
    }

    [XmlAttribute("blending")]
    public float blending 
    {
        get {return _blending;}
        set{_blending = value;}
    }
}
