/*
 * Holds one PLAYERLKA step and runs it: Run passes the stored position, time and effect, in that
 * order, to LookAt on the manager's playerController.
 */
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("PLAYERLKA")]
public class Accion_PLAYERLKA : IAccion
{
    private int _id;
    private float _time;
    private Vector3 _position;
    private float _effect;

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

    [XmlAttribute("effect")]
    public float effect
    {
        get { return _effect; }
        set { _effect = value; }
    }

    /// <summary>
    /// This element is a lowercase position, unlike the POSITION element of other steps; XML names
    /// are case-sensitive, so POSITION would not fill it.
    /// </summary>
    [XmlElement("position")]
    public Vector3 position
    {
        get { return _position; }
        set { _position = value; }
    }

    public void Run(CutSceneManager cutSceneManager)
    {
        cutSceneManager.playerController.LookAt(position, time,effect);
    }
}
