/*
 * Listens for two objects to report EVENT_BROKEN and chooses the cutscene variant from the order
 * of the breaks: 0 or 1 for the first break of ob1 or ob2, then 2 or 3 when the other completes
 * the pair. For example, ob2 then ob1 gives 1, then 2.
 */
using UnityEngine;

public class PuertaReja : MonoBehaviour, ICutSceneRunWhile
{
	public ObjectController ob1;
	public ObjectController ob2;
	public string cutScene_name;
	
	private bool ob1_broken;
	private bool ob2_broken;
	
	private CutSceneManager _cutSceneManager;

	protected void Start() {
		_cutSceneManager = CutSceneManager.GetInstance();
		
		ob1_broken = false;
		ob2_broken = false;
		ob1.AddEventListener(ObjectController.EVENT_BROKEN, ob1BrokenListener);
		ob2.AddEventListener(ObjectController.EVENT_BROKEN, ob2BrokenListener);
	}
	
	private void ob1BrokenListener(Event e) {
		ob1_broken = true;
		if (ob1_broken && ob2_broken) {
			_cutSceneManager.Play(cutScene_name, 2);
		} else {
			_cutSceneManager.Play(cutScene_name, 0);
		}
	}
	private void ob2BrokenListener(Event e) {
		ob2_broken = true;
		if (ob1_broken && ob2_broken) {
			_cutSceneManager.Play(cutScene_name, 3);
		} else {
			_cutSceneManager.Play(cutScene_name, 1);
		}
	}

	/// <summary>
	/// Returns true only while neither object has broken.
	/// </summary>
	public bool canRun() {
		if (ob1_broken || ob2_broken)
			return false;
		return true;
	}
}
