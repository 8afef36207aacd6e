/*
 * Holds the chosen difficulty, NORMAL by default, which the shielded enemy reads to set its life
 * on reset.
 */
using UnityEngine;

public class GameConfigManager : MonoBehaviour {
	public enum Dificult{EASY, NORMAL, HARD}
	public Dificult dificult = Dificult.NORMAL;
}
