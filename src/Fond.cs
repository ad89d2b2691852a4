/*
 * Stretches this object's sprite so it fills the main orthographic camera's view, once in Awake.
 */
using UnityEngine;

public class Fond : MonoBehaviour {
	void Awake () {
		resizeScreen ();
	}

	void resizeScreen() {
		Debug.Log ("Redimensionnement de la fenetre");
		Camera.main.rect = new Rect (0, 0, Screen.width, Screen.height);
		
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer> ();
		
		// An object without a SpriteRenderer keeps its scale.
		if (spriteRenderer == null) {
			return;
		}
		
		transform.localScale = Vector3.one;
		
		float width = spriteRenderer.sprite.bounds.size.x;
		float height = spriteRenderer.sprite.bounds.size.y;
		
		// Visible world height is twice the orthographic size and the width follows the screen
		// ratio: size 5 on 1920x1080 gives 10 by about 17.78 units.
		float worldScreenHeight = Camera.main.orthographicSize * 2.0f;
		float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
		
		Vector3 xWidth = transform.localScale;
		xWidth.x = worldScreenWidth / width;
		xWidth.y = worldScreenHeight / height;
		transform.localScale = xWidth;
	}
}
