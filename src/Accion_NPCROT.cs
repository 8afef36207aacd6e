/*
 * Reads an NPCROT element and runs it: id, npcName and time are attributes, angle is a child
 * element, and Run fetches the named NPC controller and rotates it.
 */
using System.Xml.Serialization;

/// <summary>
/// ACCION NPC ROT
/// </summary>
[XmlRoot("NPCROT")]
public class Accion_NPCROT : IAccion
{
	#region attributes
	private int _id;
	private string _npcName;
	private float _time;
	private float _angle;
	#endregion
	
	#region XML_AtributtesID
	[XmlAttribute("id")]
	public int id
	{
		get {return _id;}
		set {_id = value;}
	}
	#endregion
	
	#region XML_AtributtesNpcName
	[XmlAttribute("npcName")]
	public string npcName
	{
		get {return _npcName;}
		set {_npcName = value;}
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
	
	#region XML_AtributtesAngle
	[XmlElement("angle")]
	public float angle
	{
		get {return _angle;}
		set {_angle = value;}
	}
	#endregion
	
	public void Run(CutSceneManager cutSceneManager)
	{
		NpcLipsync npc = cutSceneManager.GetNpcController(npcName);
		// Rotate receives angle first and time second, the reverse of their declaration order in
		// this class.
		npc.Rotate(angle, time);
	}
}
