/*
 * Holds one dialogue step's data: speaker, animation, question and feedback fields. It also keeps
 * an ordered list of answer options, filled by AddOpcion and read by index or through an Iterator.
 */
using UnityEngine;
using System.Collections;

public class Dialogo {
    
	public int id;
    public string npcName;
    public string animationName;
    public int indexTalk;
    public float blending;
	public int numDialogo, totDialogo;
    public string evento;
    public string onComplete;
	public string pregunta;
    public string feedback_npcName;
    public string feedback_animationName;
    public float feedback_blending;
    public string feedbacksp, feedbacken;
    public int feedback_indexTalk;
    public string feedback_texto;

	ArrayList _opciones;

	public Dialogo(int id, string npcName)
	{
		_opciones = new ArrayList();
		this.id = id;
		this.npcName = npcName;

	}

	public void AddOpcion(Opcion opcion)
	{
		_opciones.Add(opcion);
	}

	public Iterator GetIterator()
	{
		return new Iterator(_opciones);
	}

	public Opcion GetOpcion(int i)
	{
		// The as cast yields null for an element that is not an Opcion, and an index outside the
		// list throws.
		return _opciones[i] as Opcion;
	}
}
