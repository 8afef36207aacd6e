using UnityEngine;

//anima una textura con solo cambiar la textura de un gumtexture
[RequireComponent(typeof(GUITexture))]
public class Gusano : MonoBehaviour {
	public Texture[] textures;
	public int startTexture=0;
	
	private int _texture;
	private void Start(){
		_texture = startTexture;
	}
	public int texture{
		get{
			return _texture;
		}
		set{
			_texture = value;
			guiTexture.texture = textures[_texture];
		}
	}
}
