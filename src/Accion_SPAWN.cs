/*
 * Holds one SPAWN step and runs it by passing checkPointNum to the manager's Spawn method.
 */
using System.Xml.Serialization;
using System.Xml;
using UnityEngine;

[XmlRoot("SPAWN")]
public class Accion_SPAWN : IAccion
{
    private int _id;
    private int _checkPointNum;

    [XmlAttribute("id")]
    public int id
    {
        get { return _id; }
        set { _id = value; }
    }

    /// <summary>
    /// checkPointNum is a child element, so it is read from the text of a checkPointNum element; if
    /// that element is absent, the value stays 0.
    /// </summary>
    [XmlElement("checkPointNum")]
    public int checkPointNum
    {
        get { return _checkPointNum; }
        set { _checkPointNum = value; }
    }
    public void Run(CutSceneManager cutScenemanager)
    {
        cutScenemanager.Spawn(checkPointNum);
    }
}
