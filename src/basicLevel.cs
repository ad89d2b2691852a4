/*
 * Runs one round of a tap-to-close window game. Windows register through connectWindows, and
 * FixedUpdate opens a random closed one on a jittered timer, with at most four open at once. Each
 * window runs its own phase timer, and touches read in Update close it. Closing feeds
 * augmenterScore. The score then drives the speed curve in miseAJourVitesse and the coin awards in
 * PieceAJour. A window reaching its last phase or a third hard-mode penalty sets pause with mort
 * or mortHard. FixedUpdate then stops opening windows and plays the matching death sequence,
 * ending in one death menu.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class basicLevel : MonoBehaviour {
	public int Score = 0;
	public int Piece = 0;
	/// <summary>
	/// Windows increment this when they open and decrement it when they close; fenetreAOuvrir
	/// refuses to open more once it reaches 4.
	/// </summary>
	public int nbrFenetreOuverte = 0;
	
	public basicWindows fenetrePerdu;
	public int nbrPenalite;
	/// <summary>
	/// Indexed by nbrPenalite, so it needs at least three entries before the third penalty ends the
	/// game.
	/// </summary>
	public Transform[] croix;
	public int gainPiece;
	
	public  bool pause;
	public bool mort;
	public bool mortHard;
	public bool finAnimation;
	public bool hardMode;
	
	public float tempsEntrePhase;
	public float tempsPauseMort;
	
	/// <summary>
	/// Static, so after the first level clears it, later level instances in the same process skip
	/// the explanation panel.
	/// </summary>
	public static bool tuto = true;
	protected float vitMax;
	/// <summary>
	/// Spread around vitMax used to jitter the delay between window openings.
	/// </summary>
	protected float flottement = 0.1f;
	protected float tempsAvantOuverture;

	public Sprite phase0;
	public Sprite phase1;
	public Sprite phase2;
	public Sprite phase3;
	public Sprite croixSprite;

	public Sprite phraseMort;
	public Sprite phraseMortHard;
	private banniere laBaniere;
	public Transform menuMort;
	public Transform menuPause;

	public Transform plus1;
	public Transform plus5;
	public Transform plus10;
	public Transform plus15;
	public Transform plus20;
	public Transform plus30;
	public Transform plus40;
	public Transform plus50;
	public Transform plus60;

	public AudioClip sonFermeture;
	public AudioClip sonPiece;
	public AudioClip sonMauvaiseFenetre;

	public Transform panneauExplication;
	
	private List<basicWindows> windows;
	private List<Nombre> liste;
	protected bool menuMortInstancie;
	private Transform pauseTemp;

	// Use this for initialization
	protected void Awake () {
		// Built in Awake so the lists exist before any window's Start calls connectWindows,
		// whatever order the Start calls run in.
		windows = new List<basicWindows>();
		liste = new List<Nombre>();
	}
	
	
	
	protected virtual void Start () {
		// Reset because Pause sets timeScale to 0 and it would otherwise carry into a new level.
		Time.timeScale = 1;
		Score = 0;
		Piece = 0;
		laBaniere = GameObject.FindWithTag("banniere").GetComponent<banniere>();
		laBaniere.cacher();
		tempsEntrePhase = 0.85f;
		tempsAvantOuverture = 1;
		vitMax = 0.75f;
		tempsPauseMort = 0;
		nbrPenalite = 0;
		connectNombre();
		mort = false;
		mortHard = false;
		finAnimation = false;
		menuMortInstancie = false;
		hardMode = difficulte.HardMode;
		AfficherScore();

		if( tuto )
		{
			// The game stays paused, with no openings and no touch handling, until something
			// clears pause.
			pause = true;
			Transform explication = Instantiate(panneauExplication) as Transform;
			
			explication.parent = this.transform;
			explication.localScale = Vector3.one;
			
			tuto = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Jeux non en pause
		if( !this.pause )
		{
			// récupérer les doigts qui appuient
			actionJoueur();
		}
	}
	
	void FixedUpdate()
	{
		// Jeux non en pause
		if( !this.pause )
		{
			// Window openings are scheduled here rather than in Update, so the countdown advances
			// by the fixed step.
			if( fenetreAOuvrir() )
			{
				ouvrirFenetre();
			}
		}
		// Jeux en pause
		else
		{
			// While paused, only a death state does anything; a plain pause leaves both flags
			// false.
			if(mort)
				AnimerMort();
			else if(mortHard)
				AnimerMortHard();
		}



	}


	
	// Prend la position du touché dans le monde et regarde s'il tombe sur une fenêtre
	public void actionJoueur()
	{
		// Only the first two touches are read, and only on the frame they begin; every window
		// whose collider contains the world point is pressed.
		if( Input.touchCount>0 )
		{
			Vector2 pos1 = Vector2.zero;
			Vector2 pos2 = Vector2.zero;
			if(Input.touches[0].phase == TouchPhase.Began)
			{
				pos1 = Camera.main.ScreenToWorldPoint(Input.touches[0].position);

				foreach( basicWindows window in this.windows )
				{
					if( window.position.OverlapPoint(pos1) )
					{
						window.appuyerFenetre();
					}
				}
			}


			if( Input.touchCount > 1 && Input.touches[1].phase == TouchPhase.Began )
			{
				
				pos2 = Camera.main.ScreenToWorldPoint(Input.touches[1].position);
				
				foreach( basicWindows window in this.windows )
				{
					if( window.position.OverlapPoint(pos2) )
					{
						window.appuyerFenetre();
					}
				}
			}
		}
	}
	
	public void AfficherScore()
	{
		foreach(Nombre nbr in this.liste)
		{
			if( nbr.type.Equals("g") )
			{
				// Coin counters are redrawn only when the value changed or is zero; score counters
				// are redrawn on every call.
				if( this.Piece != nbr.nombreAAfficher || this.Piece == 0 )
				{
					nbr.nombreAAfficher = this.Piece;
					nbr.AfficherNombre();
				}
			}
			else if( nbr.type.Equals("s") )
			{
				nbr.nombreAAfficher = this.Score;
				nbr.AfficherNombre();
			}
		}
	}

	public void StopperLesPrimitives()
	{
		StopAllCoroutines();
		foreach(basicWindows window in this.windows)
		{
			window.StopAllCoroutines();
		}
	}
	
	public void connectNombre()
	{
		Nombre[] nombres = GetComponentsInChildren<Nombre>();
		foreach(Nombre nbr in nombres)
		{
			this.liste.Add(nbr);
		}
	}
	
	public void connectWindows(basicWindows w)
	{
		this.windows.Add(w);
	}
	
	private bool fenetreAOuvrir()
	{
		// Multiplied by timeScale so the countdown stops when time is frozen.
		if( this.tempsAvantOuverture > 0 )
			this.tempsAvantOuverture -= Time.deltaTime * Time.timeScale;
		
		// Returns without resetting the timer, so the next window opens on the first tick after
		// one closes.
		if( this.nbrFenetreOuverte >= 4 )
			return false;	
		
		if( this.tempsAvantOuverture <= 0 )
		{
			// With vitMax 0.75 and flottement 0.1 the next delay falls between 0.65 and 0.8
			// seconds.
			tempsAvantOuverture = Random.Range(vitMax-flottement, vitMax+flottement/2);
			return true;
		}
		return false;
	}
	
	private void ouvrirFenetre()
	{
		// S'il reste au moins une fenêtre non ouverte, on ouvre une fenêtre de manière aléatoire
		if( this.nbrFenetreOuverte <= 5 )
		{
			int choix;
			do
			{
				// Picks an index from 0 to 5 until a window in phase 0 accepts. It needs six
				// registered windows; with at most four open, a closed one is always among them.
				choix = Random.Range(0, 6);
			}while(!this.windows[choix].ouvrirFenetre());
		}
	}
	
	public void Mort()
	{
		this.laBaniere.montrer();
		this.pause = true;
		// Both flags are needed: pause stops input and openings, and mort makes FixedUpdate run
		// AnimerMort.
		this.mort = true;
	}
	
	public void Pause()
	{
		Time.timeScale = 0;
		this.laBaniere.montrer();
		this.pause = true;

		// Kept so Resume can destroy this menu; Resume must follow a Pause or pauseTemp is unset.
		this.pauseTemp = GameObject.Instantiate(this.menuPause) as Transform;
		this.pauseTemp.localScale = transform.localScale;
	}
	
	public void Resume()
	{
		Time.timeScale = 1;
		this.laBaniere.cacher();
		this.pause = false;
		GameObject.DestroyImmediate(this.pauseTemp.gameObject);
	}
	
	public bool augmenterScore()
	{
		bool pieceAJour;
		// Every fifth point retunes the speed, and the returned flag tells the window whether
		// coins were awarded this point.
		Score++;
		if(Score%5 == 0)
		{
			miseAJourVitesse();
		}
		pieceAJour = PieceAJour();
		AfficherScore();
		
		
		return pieceAJour;
	}
	
	public bool PieceAJour()
	{
		// Coins are awarded every tenth point. For example, score 70 gives 70/10 = 7, which falls
		// in the 10-coin tier, or 20 coins in hard mode.
		if( Score%10 == 0 )
		{
			if(Score/10 <= 5 )
				gainPiece = 5;
			else if(Score/10 <=10 )
				gainPiece = 10;
			else if(Score/10 <=20)
				gainPiece = 20;
			else if(Score/10 <30)
				gainPiece = 30;
			else if(Score/10 <= 40)
				gainPiece = 40;
			else
				gainPiece = 50;

			if( hardMode )
				gainPiece += 10;

			Piece += gainPiece;
			return true;
		}
		return false;
	}
	
	public void miseAJourVitesse()
	{
		// vitMax is the mean gap between openings and tempsEntrePhase is the per-phase time of
		// each window. For example, score 65 gives 0.39 - ((65-60)/5)*0.015 = 0.375. Above 250
		// only tempsEntrePhase changes.
		if(Score >300)
		{
			tempsEntrePhase = 0.43f;
		}
		else if(Score > 250)
		{
			tempsEntrePhase = 0.46f;
		}
		else if(Score > 180)
		{
			vitMax = 0.18f-((Score-110)/10)*0.0025f;
			tempsEntrePhase = 0.48f;
		}
		else if(Score > 110)
		{
			vitMax = 0.23f-((Score-110)/10)*0.005f;
			tempsEntrePhase = 0.65f;
		}
		else if( Score > 60)
		{
			vitMax = 0.39f-((Score-60)/5)*0.015f;
			tempsEntrePhase = 0.65f;
		}
		else
		{
			tempsEntrePhase = 0.85f;
			vitMax = 0.75f-0.03f*Score/5;
		}
	}
	
	
	public void penalite()
	{
		// Marks the next cross before counting, so the third penalty fills croix[2] and then ends
		// the game.
		croix[nbrPenalite].GetComponent<SpriteRenderer>().sprite = croixSprite;
		nbrPenalite++;
		



		if( nbrPenalite >= 3 )
			MortHard();
	}
	
	public virtual void AnimerMort()
	{
		// Tant que la fenetre n'est pas animée totalement.
		// L'animation c'est quand la fenetre va se baisser et disparaître.
		if( !finAnimation && fenetrePerdu.AnimerMort())
		{
			finAnimation = true;
		}
		else if(finAnimation)
		{
			tempsPauseMort += Time.deltaTime;
			if( tempsPauseMort >= 1 && !menuMortInstancie )
			{
				this.menuMortInstancie = true;
				Transform menu = GameObject.Instantiate(this.menuMort) as Transform;
				menu.localScale = transform.localScale;
			}
		}
	}

	public void AnimerMortHard()
	{
		// Hard-mode death has no window animation, so only the one-second wait precedes the menu.
		tempsPauseMort += Time.deltaTime;
		if( tempsPauseMort >= 1 && !menuMortInstancie )
		{
			this.menuMortInstancie = true;
			Transform menu = GameObject.Instantiate(this.menuMort) as Transform;
			menu.localScale = transform.localScale;
		}
	}
	
	
	
	public virtual void MortHard()
	{
		// sera redéfinie dans une classe fille
		this.pause = true;
		// mortHard makes FixedUpdate run AnimerMortHard, and the death menu's phrase and score
		// sprites read it.
		this.mortHard = true;
		
	}
}
