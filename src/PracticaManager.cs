using UnityEngine;
public class PracticaManager : MonoBehaviour
{
	public Scroll scroll;
	private static PracticaManager _instance;
	
	protected void Awake()
	{
		_instance = this;
	}
	
	public static PracticaManager GetInstance()
	{
		return _instance;
	}
	
	public void MostrarDialogo(Dialogo dialogo)
	{
		Debug.Log("PracticaManager::MostrarDialogo "+dialogo.npcName);
	}
	
	public bool visible
	{
		get
		{
			return true;
		}
		set
		{
		}
	}
}
