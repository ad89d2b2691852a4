/*
 * Shows the hard-mode score sprite on the death menu only in hard mode and clears the sprite
 * otherwise.
 */
using UnityEngine;

public class scoreMortMenu : MonoBehaviour {
	public Sprite scoreHard;
	private SpriteRenderer monSprite;
	private basicLevel level;
	
	// Use this for initialization
	void Start () {
		level = transform.parent.GetComponent<menu>().level;
		monSprite = GetComponent<SpriteRenderer>();
		if( level.hardMode )
		{
			monSprite.sprite = scoreHard;
		}
		else
		{
			monSprite.sprite = null;
		}
	}
}
