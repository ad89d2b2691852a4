/*
 * Controls one window that the level opens and the player closes. Once opened, it advances its
 * phase on a self-restarting coroutine with a jittered delay derived from the level's
 * tempsEntrePhase. Reaching phase 3 stops every coroutine and reports the loss to the level. A tap
 * closes an open window and scores a point with a +1 or coin popup. In hard mode, a tap on a
 * closed window costs a penalty. Sounds go through the level's AudioSource unless the "mute"
 * preference is 1.
 */
using UnityEngine;
using System.Collections;

public class basicWindows : MonoBehaviour {
	/// <summary>
	/// 0 means closed, 1 and 2 are opening stages, and 3 or more means the window was lost.
	/// </summary>
	protected int phase;
	protected basicLevel level;
	protected SpriteRenderer monSprite;
	// Distance entre chaque ouverture
	protected float tempsEntrePhase;
	public BoxCollider2D position;
	
	
	// Use this for initialization
	protected virtual void Start () {
		phase = 0;
		position = transform.GetComponent<BoxCollider2D>();
		// Requires the window to be a direct child of the level object.
		level = transform.parent.GetComponent<basicLevel>();
		monSprite = GetComponent<SpriteRenderer>();
		level.connectWindows(this);
	}

	public void fermerFenetre()
	{
		// Stopped by name because it was started by name; this cancels the pending phase advance.
		this.StopCoroutine("ContinuerOuvrirFenetre");
		this.phase = 0;
		changerSprite(0);
		augmenterScore();
		this.level.nbrFenetreOuverte--;
	}

	public void SonFermeture()
	{
		if( PlayerPrefs.GetInt("mute") != 1 )
			level.transform.GetComponent<AudioSource>().PlayOneShot(this.level.sonFermeture);
	}

	public void SonMauvaiseFermeture()
	{
		if( PlayerPrefs.GetInt("mute") != 1 )
			level.transform.GetComponent<AudioSource>().PlayOneShot(this.level.sonMauvaiseFenetre);
	}

	public void SonPiece()
	{
		if( PlayerPrefs.GetInt("mute") != 1 )
			level.transform.GetComponent<AudioSource>().PlayOneShot(this.level.sonPiece);
	}
	
	
	// ouvre la fenêtre et retourne true si la fenêtre n'est pas encore partiellement ouverte
	// Autrement, retourne faux.
	public bool ouvrirFenetre()
	{
		if(phase == 0)
		{
			phase = 1;
			changerSprite(phase);
			level.nbrFenetreOuverte++;
			// With the level at 0.85, each phase of this window lasts between 0.80 and 0.90
			// seconds.
			tempsEntrePhase = Random.Range(level.tempsEntrePhase-0.05f, level.tempsEntrePhase+0.05f);
			StartCoroutine("ContinuerOuvrirFenetre");
			return true;
		}
		return false;
		
	}
	
	protected virtual IEnumerator ContinuerOuvrirFenetre()
	{
		
		if(phase == 2)
		{
			// Phase 2 waits an extra 0.1 seconds before the final, losing step.
			yield return new WaitForSeconds(tempsEntrePhase+0.1f);
		}
		else
		{
			yield return new WaitForSeconds(tempsEntrePhase);
		}
		augmenterPhase();
		// Chains a fresh coroutine per phase; the chain ends only when fermerFenetre or
		// StopperLesPrimitives stops it.
		StartCoroutine("ContinuerOuvrirFenetre");
	}
	
	protected virtual void changerSprite(int phase)
	{
		// Phase originelle
		if(phase == 0)
		{
			monSprite.sprite = level.phase0;
		}
		// Phase grandit
		else if(phase == 1)
		{
			monSprite.sprite = level.phase1;
			
		}
		// phase Apetit rond
		else if(phase == 2)
		{
			monSprite.sprite = level.phase2;
		}
		// Phase Fente
		else
		{
			monSprite.sprite = level.phase3;
		}
	}
	
	public void augmenterPhase()
	{
		phase++;
		changerSprite(phase);
		// Stops the level's and every window's coroutines first, so no other window advances
		// during the death sequence.
		if(phase >= 3)
		{
			level.StopperLesPrimitives();
			Mort();
		}
	}
	
	protected void Mort()
	{
		// Recorded so the level's AnimerMort can animate the window that was lost.
		level.fenetrePerdu = this;
		level.Mort();
	}
	
	// Sera redéfini dans la classe fille.
	public virtual void appuyerFenetre()
	{
		if( phase > 0 && !this.level.pause )
		{
			fermerFenetre();
		}
		else if(phase == 0 && level.hardMode && !this.level.pause)
		{
			SonMauvaiseFermeture();
			level.penalite();
		}
	}
	
	protected void augmenterScore( )
	{
		if( level.augmenterScore() )
		{
			SonPiece();
			afficherPiece();
		}
		else
		{
			SonFermeture();
			// The popup appears at the pointer position in world space.
			Transform scorePlus = GameObject.Instantiate(level.plus1,Camera.main.ScreenToWorldPoint(Input.mousePosition), Quaternion.identity ) as Transform;
			scorePlus.localScale = level.transform.localScale;
		}
	}

	public virtual bool AnimerMort()
	{
		// The base window has no death animation, so it reports done at once.
		return true;
	}

	public void afficherPiece()
	{
		Transform boom = null;
		// Only coin amounts with a matching prefab get a popup; gainPiece comes from the level's
		// PieceAJour.
		if(level.gainPiece == 5)
		{
			boom = GameObject.Instantiate(level.plus5,Camera.main.ScreenToWorldPoint(Input.mousePosition), Quaternion.identity ) as Transform;
		}
		else if(level.gainPiece == 10)
		{
			boom = GameObject.Instantiate(level.plus10,Camera.main.ScreenToWorldPoint(Input.mousePosition), Quaternion.identity ) as Transform;
		}
		else if(level.gainPiece == 15)
		{
			boom = GameObject.Instantiate(level.plus15,Camera.main.ScreenToWorldPoint(Input.mousePosition), Quaternion.identity ) as Transform;
		}
		else if(level.gainPiece == 20)
		{
			boom = GameObject.Instantiate(level.plus20,Camera.main.ScreenToWorldPoint(Input.mousePosition), Quaternion.identity ) as Transform;
		}
		else if(level.gainPiece == 30)
		{
			boom = GameObject.Instantiate(level.plus30,Camera.main.ScreenToWorldPoint(Input.mousePosition), Quaternion.identity ) as Transform;
		}
		else if(level.gainPiece == 40)
		{
			boom = GameObject.Instantiate(level.plus40,Camera.main.ScreenToWorldPoint(Input.mousePosition), Quaternion.identity ) as Transform;
		}
		else if(level.gainPiece == 50)
		{
			boom = GameObject.Instantiate(level.plus50,Camera.main.ScreenToWorldPoint(Input.mousePosition), Quaternion.identity ) as Transform;
		}
		else if(level.gainPiece == 60)
		{
			boom = GameObject.Instantiate(level.plus60,Camera.main.ScreenToWorldPoint(Input.mousePosition), Quaternion.identity ) as Transform;
		}
				boom.localScale = transform.localScale;
	}
}
