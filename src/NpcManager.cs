/*
 * Caches NPCs by name in three parallel arrays that are filled lazily. On a miss, GetNpcId finds
 * the scene object named "NPC_" plus the name. It grows each array by one to append the name, the
 * NpcLipsync component and the transform, then returns the new index. Both getters return null
 * when no such object exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class NpcManager : MonoBehaviour {

	private static NpcManager _instance;
	/// <summary>
	/// Index i in all three arrays refers to the same NPC, so the arrays must always grow together.
	/// </summary>
	private string[] _npcName;
	private NpcLipsync[] _npcController;
	private Transform[] _npcTransform;

	protected void Awake()
	{
		_instance = this;
		_npcName = new string[0];
		_npcController = new NpcLipsync[0];
		_npcTransform= new Transform[0];
	}
	
	public static NpcManager GetInstance()
	{
		return _instance;
	}
	
	public NpcLipsync GetNpcController(string npcName)
	{
		int id = GetNpcId(npcName);
		if (id < 0)
		{
			return null;
		}
		return _npcController[id];
	}
	
	public Transform GetNpcTransform(string npcName)
	{
		int id = GetNpcId(npcName);
		if (id < 0)
		{
			return null;
		}
		return _npcTransform[id];
	}
	
	private int GetNpcId(string npcName)
	{
		int id = 0;
		bool found = false;
		while(!found && id < _npcName.Length)
		{
			if (_npcName[id] == npcName)
			{
				found= true;
			}
			else
			{
				id ++;
			}
		}
		if (found)
		{
			return id;
		}
		else
		{
			// Misses are not cached, so a missing NPC is searched for and logged again on every
			// call.
			GameObject g = GameObject.Find("NPC_"+npcName);
			if (g == null)
			{
				Debug.LogError("NPC_"+npcName+" no se puede encontrar.");
				return -1;
			}
			else
			{
				int tot = _npcName.Length;
				string[] _npcNametmp = new string[tot+1];
				NpcLipsync[] _npcControllertmp = new NpcLipsync[tot+1];
				Transform[] _npcTransformtmp = new Transform[tot+1];
				_npcName.CopyTo(_npcNametmp, 0);
				_npcController.CopyTo(_npcControllertmp, 0);
				_npcTransform.CopyTo(_npcTransformtmp, 0);
				_npcNametmp[tot] = npcName;
				// Stores null if the object has no NpcLipsync; its name and transform are still
				// cached.
				_npcControllertmp[tot] = g.GetComponent(typeof(NpcLipsync)) as NpcLipsync;
				_npcTransformtmp[tot] = g.transform;
				_npcName = _npcNametmp;
				_npcController = _npcControllertmp;
				_npcTransform = _npcTransformtmp;
				return tot;
			}
		}
	}
}
