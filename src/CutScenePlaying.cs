/*
 * Estado de una CutScene en reproducción: CutSceneManager guarda uno por cada Play y lo modifica
 * mientras avanza acción a acción.
 */
using UnityEngine;

public class CutScenePlaying {
	public ICutOnComplete cutSpectator;	//quien espera el final
	public string cutSceneName;
	public int cutSceneId;
	public int cutStateId;
	public CutState cutState;
	public bool cancelable;
	public int cancelable_state;	//estado al que salta si se cancela
	public int nextStateToPlay = -1;	//-1: no hay estado siguiente
	public int idAccion;
	public float endWaitTime;	//fin del WAIT en curso (0 si no hay)
	public bool dialogo;
	public bool cutGame;
	public ICutGame cutGameObjet;
}
