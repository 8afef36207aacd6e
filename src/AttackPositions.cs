/*
 * Each frame, moves eight child points around a center 1.2 units up and pulses their distance
 * between playerDistanceMin and playerDistanceMin + playerDistanceRange with PingPong. North,
 * south-east, west and south follow the first timer, and north-east, east, south-west and
 * north-west follow the second, so the two groups can pulse at different speeds.
 */
using UnityEngine;

public class AttackPositions : MonoBehaviour {

	public Transform north;	
	public Transform north_east;
	public Transform east;
	public Transform south_east;
	public Transform south;
	public Transform south_west;
	public Transform west;
	public Transform north_west;
	
	
	
	private 	float	_currentTime1;
	private 	float	_currentTime2;
	
	public		float	playerDistanceMin = 1;
	public		float	playerDistanceRange = 2;
	public		float	speed1 = 0.1f;
	public		float	speed2 = 0.1f;
	public		float	sphere = 1.5f; // el radio de la esfera para los puntos diagonales
	
	

	protected void Update()
	{
		_currentTime1 += Time.deltaTime * speed1;
		_currentTime2 += Time.deltaTime * speed2;
		
		Vector3 vectorForward = Vector3.forward; vectorForward.y = 0f;
		Vector3 vectorRight = Vector3.right; vectorRight.y = 0f;
		
		Vector3 center = Vector3.zero;
		
		center.y = 1.2f;
		
	
		
		float distance;
		float diagonal;
		
		
		
		// With min 1 and range 2, distance goes from 1 to 3 and back.
		distance = playerDistanceMin + Mathf.PingPong(_currentTime1,playerDistanceRange);
		// Diagonal points use distance / sphere on each axis; with distance 3 and sphere 1.5 each
		// offset is 2, so the point sits about 2.83 from the center.
		diagonal = distance / sphere;
		
		north.localPosition = center + (vectorForward * distance);				
		south_east.localPosition = center - (vectorForward * diagonal) + (vectorRight * diagonal)	;
		west.localPosition = center -(vectorRight * distance);
		south.localPosition = center - (vectorForward * distance);

		
		
		distance = playerDistanceMin + Mathf.PingPong(_currentTime2,playerDistanceRange);
		diagonal = distance / sphere;
		
		north_east.localPosition = center + (vectorForward * diagonal) + (vectorRight * diagonal);
		east.localPosition = center + (vectorRight * distance);					
		south_west.localPosition = center - (vectorForward * diagonal) - (vectorRight * diagonal);
		north_west.localPosition = center + (vectorForward * diagonal) - (vectorRight * diagonal);
		

	}
	

}
