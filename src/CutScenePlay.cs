using UnityEngine;
using System.Collections;

public class CutScenePlay : MonoBehaviour {
    private CutSceneManager _cutSceneManager;
    
    public string cutSceneName;
    public int estado;
    
    private void Start () {
        _cutSceneManager = GameManager.GetInstance().cutSceneManager;
        StartCoroutine(PowerOn());
    }
    
    /// <summary>
    /// Two seconds after Start, asks the CutSceneManager to play cutSceneName at state estado.
    /// </summary>
    private IEnumerator PowerOn() {
        yield return new WaitForSeconds(2);
        _cutSceneManager.Play(cutSceneName, estado);
    }
}
