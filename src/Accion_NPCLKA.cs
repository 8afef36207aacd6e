/*
 * Reads an NPCLKA element and runs it: id, time and effect are attributes, npcName and a lowercase
 * <position> element are children, and Run looks up the named NPC controller and calls its LookAt.
 */
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// ACCION NPCLKA
/// </summary>
[XmlRoot("NPCLKA")]
public class Accion_NPCLKA : IAccion
{
	#region attributes
	private int _id;
	private float _time;
	private Vector3 _position;
	private float _effect;
	private string _npcName;
	#endregion
	
	#region XML_AtributtesID
	[XmlAttribute("id")]
	public int id
	{
		get {return _id;}
		set {_id = value;}
	}
	#endregion
	
	#region XML_AtributtesTime
	[XmlAttribute("time")]
	public float time
	{
		get {return _time;}
		set {_time = value;}
	}
	#endregion
	
	#region XML_AtributtesEffect
	[XmlAttribute("effect")]
	public float effect
	{
		get {return _effect;}
		set {_effect = value;}
	}
	#endregion
	
	#region XML_AtributtesPosition
	/// <summary>
	/// This element is named position in lowercase, unlike the POSITION used by the other actions,
	/// and XML element names are case-sensitive.
	/// </summary>
	[XmlElement("position")]
	public Vector3 position
	{
		get {return _position;}
		set {_position = value;}
	}
	#endregion
	
	#region XML_AtributtesNpcName
	[XmlElement("npcName")]
	public string npcName
	{
		get {return _npcName;}
		set {_npcName = value;}
	}
	#endregion
	
	public void Run(CutSceneManager cutSceneManager)
	{
		NpcLipsync npc = cutSceneManager.GetNpcController(npcName);
		npc.LookAt(position, time, effect);
	}
}
