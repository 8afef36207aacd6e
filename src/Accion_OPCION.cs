/*
 * Holds one OPCION step, read as XML attributes: the option text, an audio index and a
 * Cut.CUTOPCION value.
 */
using System.Xml.Serialization;
using System.Xml;
using UnityEngine;

[XmlRoot("OPCION")]
public class Accion_OPCION : IAccion
{
    private int _id;
	private string _opcion;
    private int _indexAudio;
    private Cut.CUTOPCION _cutOpcion;

    [XmlAttribute("id")]
    public int id
    {
        get { return _id; }
        set { _id = value; }
    }

    [XmlAttribute("opcion")]
    public string opcion
	{
		get{return _opcion;}
        set { _opcion = value; }
	}

    [XmlAttribute("indexAudio")]
    public int indexAudio
    {
        get { return _indexAudio; }
        set { _indexAudio = value; }
    }

    /// <summary>
    /// cutOpcion is read by enum member name, so the attribute must spell one of the Cut.CUTOPCION
    /// members exactly.
    /// </summary>
    [XmlAttribute("cutOpcion")]
    public Cut.CUTOPCION cutOpcion
    {
        get { return _cutOpcion; }
        set { _cutOpcion = value; }
    }
}
