/*
 * Pauses the level on a click or on Escape while running; only the click switches to the pressed
 * sprite.
 */
using UnityEngine;

public class boutonPause : Bouton {
	private basicLevel level;
	
	public override void Start()
	{
		base.Start();
		this.level = transform.parent.GetComponent<basicLevel>();	
	}
	
	public void OnMouseDown()
	{
		if(  !level.pause )
		{
			Debug.Log("Pause");
			this.level.Pause();
			this.monSprite.sprite = this.spriteAppuye;
		}
	}
	
	void Update()
	{
		if( !level.pause && Input.GetKeyDown(KeyCode.Escape))
		{
			this.level.Pause();
		}
	}
}
