/*
 * Ends the tutorial pause: it unpauses the level and destroys itself on the first new touch or
 * once dureeVie seconds pass.
 */
using UnityEngine;

public class tutoTemp : MonoBehaviour {

	private basicLevel level;
	private float tempsEcoule;
	public int dureeVie;

	public void Start()
	{
		this.level = FindObjectOfType<basicLevel>();
	}

	
	// Update is called once per frame
	public void Update () {
		if(Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began )
		{
			this.level.pause = false;
			Destroy(gameObject);
		}
		// The timer still runs on a touched frame, because Destroy takes effect only after the
		// current update.
		this.tempsEcoule += Time.deltaTime;
		
		if(tempsEcoule >= this.dureeVie )
		{
			this.level.pause = false;
			Destroy(gameObject);
		}
	}
}
