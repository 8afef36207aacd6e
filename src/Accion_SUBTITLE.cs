/*
 * Holds one SUBTITLE step: up to three lines of text in each of two sets, the SP lines and the EN
 * lines, each read from its own child element such as LINE1SP.
 */
using System.Xml.Serialization;
using System.Xml;
using UnityEngine;

[XmlRoot("SUBTITLE")]
public class Accion_SUBTITLE : IAccion
{
    private int _id;
    private string _line1sp;
    private string _line2sp;
    private string _line3sp;
    private string _line1en;
    private string _line2en;
    private string _line3en;

    [XmlAttribute("id")]
    public int id
    {
        get { return _id; }
        set { _id = value; }
    }
    /// <summary>
    /// A line whose element is left out stays null, while an empty element such as LINE2SP with no
    /// text gives an empty string, so code using these lines must handle both cases.
    /// </summary>
    [XmlElement("LINE1SP")]
    public string line1sp
    {
        get { return _line1sp; }
        set { _line1sp = value; }
    }

    [XmlElement("LINE2SP")]
    public string line2sp
    {
        get { return _line2sp; }
        set { _line2sp = value; }
    }

    [XmlElement("LINE3SP")]
    public string line3sp
    {
        get { return _line3sp; }
        set { _line3sp = value; }
    }

    [XmlElement("LINE1EN")]
    public string line1en
    {
        get { return _line1en; }
        set { _line1en = value; }
    }

    [XmlElement("LINE2EN")]
    public string line2en
    {
        get { return _line2en; }
        set { _line2en = value; }
    }

    [XmlElement("LINE3EN")]
    public string line3en
    {
        get { return _line3en; }
        set { _line3en = value; }
    }
}
