/*
 * Stores an INSTANTIATE element and runs it: id is an attribute, prefabName and goName are child
 * elements, and POSITION and ROTATION are nested elements holding a Vector3 and a Quaternion. Run
 * hands those four values to the cut-scene manager.
 */
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// ACCION INSTANTIATE
/// </summary>
[XmlRoot("INSTANTIATE")]
public class Accion_INSTANTIATE : IAccion
{
	#region attributes
	private int _id;
	private string _prefabName;
	private string _goName;
	private Vector3 _position;
	private Quaternion _rotation;
	#endregion
	
	#region XML_AtributtesID
	[XmlAttribute("id")]
	public int id
	{
		get {return _id;}
		set {_id = value;}
	}
	#endregion
	
	#region XML_AtributtesPrefabName
	[XmlElement("prefabName")]
	public string prefabName
	{
		get {return _prefabName;}
		set {_prefabName = value;}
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
	
	#region XML_AtributtesPosition
	[XmlElement("POSITION")]
	public Vector3 position
	{
		get {return _position;}
		set {_position = value;}
	}
	#endregion
	
	#region XML_AtributtesRotation
	[XmlElement("ROTATION")]
	public Quaternion rotation
	{
		get {return _rotation;}
		set {_rotation = value;}
	}
	#endregion

	public void Run(CutSceneManager cutScenemanager)
	{
		// Values are passed exactly as deserialized, so a missing ROTATION reaches
		// InstantiatePlayObject as an all-zero quaternion.
		cutScenemanager.InstantiatePlayObject(prefabName, position, rotation, goName);
	}
}
