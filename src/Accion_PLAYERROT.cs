/*
 * Holds one PLAYERROT step and runs it by handing angle and time to playerController.Rotate.
 */
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;


[XmlRoot("PLAYERROT")]
public class Accion_PLAYERROT : IAccion
{
    private int _id;
    private float _time;
    private float _angle;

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

    /// <summary>
    /// angle is a child element, not an attribute like time, so the XML needs an angle element
    /// inside PLAYERROT.
    /// </summary>
    [XmlElement("angle")]
    public float angle
    {
        get { return _angle; }
        set { _angle = value; }
    }

    /// <summary>
    /// Rotate takes angle first and time second.
    /// </summary>
    public void Run(CutSceneManager cutSceneManager)
    {
        cutSceneManager.playerController.Rotate(angle , time);
    }
}
