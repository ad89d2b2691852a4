/*
 * Resumes the level on button release or on Escape, reaching the level through the parent menu.
 */
using UnityEngine;

public class boutonResume : Bouton {
	private basicLevel level;
	
	public override void Start()
	{
		base.Start();
		this.level = transform.parent.GetComponent<menu>().level;	
	}
	
	public override void OnMouseUp ()
	{
		this.level.Resume();
	}

	void Update()
	{
		if( Input.GetKeyDown(KeyCode.Escape))
		{
			this.level.Resume();
		}
	}
}
