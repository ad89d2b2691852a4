/*
 * Abstract sprite button: pressing shows `spriteAppuye` on the object's renderer and releasing
 * shows `sprite` again, and subclasses override these hooks.
 */
using UnityEngine;

public abstract class Bouton : MonoBehaviour
{
	protected SpriteRenderer monSprite;

	public Sprite sprite;
	public Sprite spriteAppuye;
	// Use this for initialization
	public virtual void Start ()
	{
		monSprite = GetComponent<SpriteRenderer> ();
	}
	
	public virtual void OnMouseDown ()
	{
		monSprite.sprite = spriteAppuye;
	}
	
	public virtual void OnMouseUp ()
	{
		monSprite.sprite = sprite;
	}
}
