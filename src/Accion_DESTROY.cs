/*
 * Reads a DESTROY element and runs it: id comes from an attribute, goName from a nested <goName>
 * element, and Run passes goName to the cut-scene manager's DestroyPlayObject.
 */
using System.Xml.Serialization;

/// <summary>
/// ACCION DESTROY
/// </summary>
[XmlRoot("DESTROY")]
public class Accion_DESTROY : IAccion
{
	#region attributes
	private int _id;
	private string _goName;
	#endregion
	
	#region XML_AtributtesID
	[XmlAttribute("id")]
	public int id
	{
		get {return _id;}
		set {_id = value;}
	}
	#endregion
	
	#region XML_AtributtesGoName
	[XmlElement("goName")]
	public string goName
	{
		get {return _goName;}
		set {_goName = value;}
	}
	#endregion
	
	public void Run(CutSceneManager cutScenemanager)
	{
		cutScenemanager.DestroyPlayObject(goName);
	}
}
