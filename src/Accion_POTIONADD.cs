/*
 * Holds a POTIONADD step, which carries only an id attribute.
 */
using System.Xml.Serialization;
using System.Xml;

[XmlRoot("POTIONADD")]
public class Accion_POTIONADD : IAccion
{
    private int _id;
    [XmlAttribute("id")]
    public int id
    {
        get { return _id; }
        set { _id = value; }
    }
}
