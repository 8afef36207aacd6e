/*
 * Plays a sprite-sheet animation by moving the main texture offset to a frame picked from the
 * elapsed time.
 */
using UnityEngine;

public class BillBoard : MonoBehaviour {
	public int uvAnimationTileX = 24;
	public int uvAnimationTileY = 1;
	public float framesPerSecond = 10;
	private float divUVX;
	private float divUVY;
	private float uvmul;
	private Vector2 size;
	
	private float _currentTime;
	
	void Start() {
		size = new Vector2(1f/uvAnimationTileX, 1f/uvAnimationTileY);
	}
	
	void Update() {
		_currentTime += Time.deltaTime;

		int uvFrameIndex = Mathf.RoundToInt (_currentTime * framesPerSecond);
 
    	// Example: with 24x1 tiles at 10 fps, after 2.6 s the rounded index 26 wraps to frame 2,
    	// at column 2, row 0.
    	uvFrameIndex = uvFrameIndex % (uvAnimationTileX*uvAnimationTileY);
		 
	  	float u = uvFrameIndex % uvAnimationTileX;
	  	// Integer division gives the row before the value is converted to float.
	  	float v = (uvFrameIndex / uvAnimationTileX);	// (int)
		
		Vector2 offset = new Vector2(u*size.x, 1f-size.y-v*size.y);
		
		renderer.material.SetTextureOffset ("_MainTex", offset );
		renderer.material.SetTextureScale( "_MainTex", size);
	}
}
