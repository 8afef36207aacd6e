/*
 * Holds one answer option: its text, an integer audio value and a Cut.CUTOPCION value, all set by
 * the constructor.
 */
using UnityEngine;

public class Opcion {

	public string texto;
    public int audio;
    public Cut.CUTOPCION cutOpcion;

	public Opcion(string texto, int audio, Cut.CUTOPCION cutOpcion)
	{
		this.texto = texto;
        this.audio = audio;
        this.cutOpcion = cutOpcion;
	}
}
