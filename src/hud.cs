/*
 * Picks the HUD sprite once at start from the parent level's hardMode flag.
 */
using UnityEngine;

public class hud : MonoBehaviour {
	public Sprite HUDHard;
	public Sprite HUDNormal;
	private SpriteRenderer monSprite;
	private basicLevel level;
	
	// Use this for initialization
	void Start () {
		level = transform.parent.GetComponent<basicLevel>();
		monSprite = GetComponent<SpriteRenderer>();
		if( level.hardMode )
		{
			monSprite.sprite = HUDHard;
		}
		else
		{
			monSprite.sprite = HUDNormal;
		}
	}
}
