using UnityEngine;

public class plus : MonoBehaviour {
	
	private float tempsEcoule;
	
	// Use this for initialization
	void Start () {
		Vector3 pos = transform.position;
		// Moves the popup to z = -2, nearer a default camera than objects at z = 0.
		pos.z = -2;
		transform.position = pos;
		tempsEcoule = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Moves 0.05 units per frame, so distance depends on frame rate: about 1.5 units over the
		// 0.5 s lifetime at 60 fps.
		transform.Translate(Vector3.up*0.05f);
		tempsEcoule += Time.deltaTime;
		
		if( tempsEcoule >= 0.5 )
			DestroyImmediate (this.gameObject);
	}
}
