/*
 * Partícula con nombre que las acciones PARTICLE de las CutScenes instancian (CutSceneManager.particles).
 */
using UnityEngine;

[System.Serializable]
public class ParticlePrefab {
	public string name;
	public Transform prefab;
	public float delay;	//segundos antes de instanciar
}
