/*
 * Holds one OBJECTSTATE step: an objName and an ObjectController.State, both read as XML
 * attributes.
 */
using System.Xml.Serialization;
using System.Xml;
using UnityEngine;

[XmlRoot("OBJECTSTATE")]
public class Accion_OBJECTSTATE : IAccion
{
    private int _id;
    private string _objName;
    private ObjectController.State _state;

    [XmlAttribute("id")]
    public int id
    {
        get { return _id; }
        set { _id = value; }
    }
    [XmlAttribute("objName")]
    public string objName
    {
        get { return _objName; }
        set { _objName = value; }
    }

	/// <summary>
	/// The state attribute must spell a State member name exactly; any other text fails when
	/// XmlSerializer reads it.
	/// </summary>
	[XmlAttribute("state")]
    public ObjectController.State state
    {
		get { return _state;}
		set { _state = value; }
	}
}
