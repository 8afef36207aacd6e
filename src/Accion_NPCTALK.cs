/*
 * Holds one NPCTALK step: which NPC talks, a talk index, an animation name and a blending value,
 * all read by XmlSerializer as attributes of the NPCTALK element.
 */
using System.Xml.Serialization;
using UnityEngine;
using System.Xml;

[XmlRoot("NPCTALK")]
public class Accion_NPCTALK : IAccion
{
    private int _id;
    private string _npcName;
    private int _indexTalk;
    private string _animationName;
    private float _blending;

    [XmlAttribute("id")]
    public int id
    {
        get { return _id; }
        set { _id = value; }
    }
    [XmlAttribute("npcName")]
    public string npcName
    {
        get { return _npcName; }
        set { _npcName = value; }
    }

    [XmlAttribute("indexTalk")]
    public int indexTalk
    {
        get { return _indexTalk; }
        set { _indexTalk = value; }
    }

    [XmlAttribute("animationName")]
    public string animationName
    {
        get { return _animationName; }
        set { _animationName = value; }
    }

    /// <summary>
    /// Float attributes are parsed culture-invariantly, so blending needs a dot as its decimal
    /// separator; an absent attribute leaves 0.
    /// </summary>
    [XmlAttribute("blending")]
    public float blending
    {
        get { return _blending; }
        set { _blending = value; }
    }
}
