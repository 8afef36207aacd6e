using UnityEngine;

public class Opcion {

	public string texto;
    public int audio;
    public Cut.CUTOPCION cutOpction;

	public Opcion(string texto, int audio, Cut.CUTOPCION cutOpction)
	{
		this.texto = texto;
        this.audio = audio;
        this.cutOpction = cutOpction;
	}
}
