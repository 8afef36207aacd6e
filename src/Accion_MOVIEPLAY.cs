/*
 * Reads a MOVIEPLAY element and runs it: id is an attribute while movieId and play are child
 * elements, and Run either starts or stops a movie through the cut-scene manager.
 */
using System.Xml.Serialization;

/// <summary>
/// ACCION MOVIE PLAY
/// </summary>
[XmlRoot("MOVIEPLAY")]
public class Accion_MOVIEPLAY : IAccion
{
	#region attributes
	private int _id;
	private int _movieId;
	private bool _play;
	#endregion
	
	#region XML_AtributtesID
	[XmlAttribute("id")]
	public int id
	{
		get {return _id;}
		set {_id = value;}
	}
	#endregion
	
	#region XML_AtributtesMovieId
	[XmlElement("movieId")]
	public int movieId
	{
		get {return _movieId;}
		set {_movieId = value;}
	}
	#endregion
	
	#region XML_AtributtesPlay
	[XmlElement("play")]
	public bool play
	{
		get {return _play;}
		set {_play = value;}
	}
	#endregion
	
	public void Run(CutSceneManager cutScenemanager)
	{
		// When play is false, movieId is ignored and only MovieStop is called.
		if(_play)
		{
			cutScenemanager.MoviePlay(_movieId);
		}
		else
		{
			cutScenemanager.MovieStop();
		}
	}
}
