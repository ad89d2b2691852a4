/*
 * Chooses the death message sprite once at start, using the hard-death phrase when the level ended
 * by penalties.
 */
using UnityEngine;

public class phraseMort : MonoBehaviour {
	private SpriteRenderer monSprite;
	private basicLevel level;
	
	// Use this for initialization
	void Start () {
		level = transform.parent.GetComponent<menu>().level;
		monSprite = GetComponent<SpriteRenderer>();
		if(level.mortHard)
		{
			monSprite.sprite = level.phraseMortHard;
		}
		else
		{
			monSprite.sprite = level.phraseMort;
		}
	}
}
