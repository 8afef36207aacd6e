/*
 * Kills the player when a collider entering this trigger belongs to an object named Player.
 */
using UnityEngine;

public class KillZone : MonoBehaviour {
	private GameManager gameManager;
	private PlayerController _playerController;
	
	private void Start() {
		gameManager = GameManager.GetInstance();
		_playerController = gameManager.playerController;
	}
	
	private void OnTriggerEnter(Collider other) {
		Debug.Log("OnTriggerEnter " + other.gameObject);
        // The check uses the object name, not its tag.
        if (other.gameObject.name == "Player") {
			(other.gameObject.GetComponent(typeof(PlayerController)) as PlayerController).Die();
		}
	}
}
