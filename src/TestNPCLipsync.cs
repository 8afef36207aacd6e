/*
 * After one second, asks the assigned NPC to speak talk 0 with the cutscene animation and a 0.2 s
 * blend.
 */
using UnityEngine;
using System.Collections;

public class TestNPCLipsync : MonoBehaviour
{
	public NpcLipsync npcLipsync;

	// Use this for initialization
	void Start ()
	{
		StartCoroutine(Test());
	}

	IEnumerator Test() 
	{
		Debug.Log ("Test 1");
		yield return new WaitForSeconds(1.0f);
		npcLipsync.Talk(0, "cutscene", 0.2f);
	}
}
