/*
 * On release, logs the current scene's name and reloads that scene by index.
 */
using UnityEngine;

public class boutonRetry : Bouton{

	public override void OnMouseUp()
	{
		Debug.Log ("Chargement "+Application.loadedLevelName);
		Application.LoadLevel (Application.loadedLevel);
	}
}
