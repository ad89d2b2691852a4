/*
 * Sprite button that loads the scene named `nomScene` when it is released.
 */
using UnityEngine;

public class boutonScene : Bouton{

	public string nomScene;

	public override void OnMouseUp()
	{
		Application.LoadLevel (nomScene);
	}
}
