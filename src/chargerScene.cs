/*
 * Public handler for UI events that loads the scene named `nomScene`.
 */
using UnityEngine;

public class chargerScene : MonoBehaviour {
	public string nomScene;

	public void chargementScene(){
		
		Application.LoadLevel (nomScene);
	}
}
