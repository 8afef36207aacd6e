/*
 * Describes one sword attack animation, adding to the play data an attack kind, a sword hand, an
 * optional combo and an optional sword swap. Static helpers scan an array of attacks for the
 * normal ones in a given hand and return either one random index or all matching indices. GetCopy
 * builds a new instance field by field.
 */
using UnityEngine;

[System.Serializable]
public class AnimationAttack : AnimationPlay{


	// animacion ataque
	public enum AttackType { NORMAL, COMBO, FRENESY };

	public AttackType attackType = AttackType.NORMAL;
	public SwordHand swordHand;
	public Sword_Swap swordSwap;
	public Combo_Animation comboAnimation;



	public AnimationAttack(){
		swordSwap = new Sword_Swap();
		comboAnimation = new Combo_Animation();
	}


	public static int GetRandomNormalAnimationIdByHand(AnimationAttack[] ats, SwordHand hand){

		int[] available = new int[ats.Length];
		int availableCount = 0 ;

		for(int i = 0 ; i < ats.Length ; i++){
			if(ats[i].attackType == AttackType.NORMAL && ats[i].swordHand == hand){
				available[availableCount] = i ;
				availableCount++ ;
			}
		}

		float value = Random.value;
		// Rounding scales the random value onto 0 to count-1, so with three matches 0.4 gives
		// round(0.8) = 1, and the first and last indices get half the weight of the middle ones.
		int randomSelection = Mathf.RoundToInt(value*(availableCount-1));
		return available[randomSelection] ;

	}

	public static int[] GetNormalAnimationByHand(AnimationAttack[] ats, SwordHand hand){
		int[] available = new int[ats.Length];
		int availableCount = 0 ;
		
		for(int i = 0 ; i < ats.Length ; i++){
			if(ats[i].attackType == AttackType.NORMAL && ats[i].swordHand == hand){
				available[availableCount] = i ;
				availableCount++ ;
			}
		}
		// Copies only the filled part of the scratch array, so the result's length equals the
		// number of matches.
		int[] availableArray = new int[availableCount] ;
		for(int i = 0 ; i < availableCount ; i++){
			availableArray[i] = available[i] ;			
		}
		return availableArray ;
		
	}


	public AnimationAttack GetCopy(){
		AnimationAttack copy = new AnimationAttack();
		copy.animation 		= 		animation ;
		copy.actionDirection 	= actionDirection ;
		copy.action_time = action_time ;
		copy.blending = blending ;
		copy.duration = duration ;
		copy.attackType = attackType ;
		// The combo and swap objects are shared by reference with the original, not duplicated.
		copy.comboAnimation = comboAnimation ;
		copy.swordHand = swordHand ;
		copy.swordSwap = swordSwap ;
		
		return copy ;
	}
}

[System.Serializable]
public class Combo_Animation{
	// combo opcional
	public bool enabled = false ;
	public int id = 0 ;
	public float time_start = 0 ;
	public float time_end = 0 ;

}
[System.Serializable]
public class Sword_Swap{
	public bool enabled = false ;
	public float time = 0 ;
	
	public AnimationPlay.SwordHand swordPosition ;

}
