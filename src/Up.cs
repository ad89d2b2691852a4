/*
 * Sets a Rigidbody2D velocity each physics step. The x velocity is speed.x times
 * sin(time*speed.x+decal)*distance, and the y velocity stays speed.y because direction.y is left
 * at 1.
 */
using UnityEngine;

public class Up : MonoBehaviour {

	public float distance;
	public float decal;

	public Vector2 speed = new Vector2(10, 10);
	
	private Vector2 movement;
	private Vector2 direction = new Vector2(1,1);
	float myTime;
	
	void Start () {
		myTime = 0; 
	}
	
	void FixedUpdate () {
		myTime += Time.deltaTime;

		direction.x = Mathf.Sin(myTime*speed.x+decal)*distance;
		
		movement = new Vector2(
			speed.x * direction.x,
			speed.y * direction.y);
		
		GetComponent<Rigidbody2D>().velocity = movement;
	}
}
