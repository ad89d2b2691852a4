/*
 * Game-over menu that saves and reports the round before showing it. It updates the best score and
 * reports it to the active social platform when beaten. It adds the score and coins to saved
 * running totals and shows an interstitial. It reports score achievements, fills the counters, and
 * unlocks at most one new level panel. Order matters: ReportScore sets best before achievements,
 * display and unlocks read it.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class menuMort : menu {


	//énoncé les panneaux de débloquage de niveaux.
	public Transform panneau_niveau_debloque2;
	public Transform panneau_niveau_debloque3;
	public Transform panneau_niveau_debloque4;
	public Transform panneau_niveau_debloque5;
	public Transform panneau_niveau_debloque6;
	public Transform panneau_niveau_debloque7;

	public AudioClip sonMort;
	interstitial pub;

	/// <summary>
	/// Overrides Start without calling the base, so it reproduces the base setup with saving added.
	/// </summary>
	public override void Start () {

		// envoyer le score actuel
		this.score = this.level.Score;
		this.pub = GameObject.FindGameObjectWithTag("interstitial").GetComponent<interstitial>();
		ReportScore();
		
		// Son du game over
		if( PlayerPrefs.GetInt("mute") != 1 )
			this.level.transform.GetComponent<AudioSource>().PlayOneShot(sonMort, 0.5f);
		
		// Trouver le total accumulé de points sur la machine
		this.total_cumule = PlayerPrefs.GetInt("scoreCumule",0) + this.score;
		// For example, a saved total of 1500 and a score of 40 store 1540, which also drives level
		// unlocks.
		PlayerPrefs.SetInt("scoreCumule", this.total_cumule);
		
		//Trouver le la monnaie total sur la machine.
		this.piece_gagne = this.level.Piece;
		this.total_piece = PlayerPrefs.GetInt("TotalCoins", 0) + this.piece_gagne;
		PlayerPrefs.SetInt("TotalCoins", this.total_piece);

		afficherPub();
		ReportReussite();
		connect();
		AfficherNombreMenu();
		NiveauDebloque();

	}

	public void ReportScore()
	{
		// Saves and reports only when the round beats the stored best; otherwise best keeps the
		// stored value.
		if(this.level.hardMode)
		{
			this.best = PlayerPrefs.GetInt("Hight Score Hard");
			if(this.score > this.best)
			{
				this.best = this.score;
				PlayerPrefs.SetInt("Hight Score Hard", this.score);
				Social.Active.ReportScore(this.score,"LEADERBOARD_HARD_ID",(bool success)=>{
					Debug.Log(success ? "Reported score successfully" : "Failed to report score");
				});
			}
		}
		else
		{
			this.best = PlayerPrefs.GetInt("Hight Score");
			if(this.score > this.best)
			{
				this.best = this.score;
				PlayerPrefs.SetInt("Hight Score", this.score);
				Social.Active.ReportScore(this.best,"LEADERBOARD_NORMAL_ID",(bool success)=>{
					Debug.Log(success ? "Reported score successfully" : "Failed to report score");
				});
			}
		}
	}

	public void ReportReussite()
	{
		// A zero score grants only the zero achievement. Otherwise, the best score unlocks every
		// threshold it passes; for example, best 250 reports 100 and 200.
		if( this.score == 0)
		{
			Social.ReportProgress("ACHIEVEMENT_SCORE_ZERO_ID", 100.0, (bool success)=>{});
		}
		else if(this.best >= 100)
		{
			Social.ReportProgress("ACHIEVEMENT_100_ID", 100.0, (bool success)=>{});
			if(this.best >= 200)
			{
				Social.ReportProgress("ACHIEVEMENT_200_ID", 100.0, (bool success)=>{});
				if(this.best >= 300)
				{
					Social.ReportProgress("ACHIEVEMENT_300_ID", 100.0, (bool success)=>{});
					if(this.best >= 400)
					{
						Social.ReportProgress("ACHIEVEMENT_400_ID", 100.0, (bool success)=>{});
						if(this.best >= 500)
						{
							Social.ReportProgress("ACHIEVEMENT_500_ID", 100.0, (bool success)=>{});
						}
					}
				}
			}
		}
	}

	// Affiche la pub
	private void afficherPub()
	{
		this.pub.menuMort();
	}

	public void NiveauDebloque()
	{
		
		// The else-if chain unlocks at most one level per death. A total of 5000 with level 2
		// still locked unlocks only level 2, leaving level 3 for a later death.
		if(PlayerPrefs.GetInt("niveau2Bloque") == 0 && this.total_cumule >= 2000)
		{
			PlayerPrefs.SetInt("niveau2Bloque", 1);
			Transform NiveauDebloque = Instantiate(panneau_niveau_debloque2) as Transform;
			NiveauDebloque.localScale = level.transform.localScale;
		}
		else if(PlayerPrefs.GetInt("niveau3Bloque") == 0 && this.total_cumule >= 4500)
		{
			PlayerPrefs.SetInt("niveau3Bloque", 1);
			Transform NiveauDebloque = Instantiate(panneau_niveau_debloque3) as Transform;
			NiveauDebloque.localScale = level.transform.localScale;
		}
		else if(PlayerPrefs.GetInt("niveau4Bloque") == 0 && this.total_cumule >= 6500 && this.best >= 150)
		{
			PlayerPrefs.SetInt("niveau4Bloque", 1);
			Transform NiveauDebloque = Instantiate(panneau_niveau_debloque4) as Transform;
			NiveauDebloque.localScale = level.transform.localScale;
		}
		else if(PlayerPrefs.GetInt("niveau5Bloque") == 0 && this.total_cumule >= 10000 && this.best >= 175)
		{
			PlayerPrefs.SetInt("niveau5Bloque", 1);
			Transform NiveauDebloque = Instantiate(panneau_niveau_debloque5) as Transform;
			NiveauDebloque.localScale = level.transform.localScale;
		}
		else if(PlayerPrefs.GetInt("niveau6Bloque") == 0 && this.total_cumule >= 15000 && this.best >= 200)
		{
			PlayerPrefs.SetInt("niveau6Bloque", 1);
			Transform NiveauDebloque = Instantiate(panneau_niveau_debloque6) as Transform;
			NiveauDebloque.localScale = level.transform.localScale;
		}
		else if(PlayerPrefs.GetInt("niveau7Bloque") == 0 && this.total_cumule >= 20000 && this.best >= 250)
		{
			PlayerPrefs.SetInt("niveau7Bloque", 1);
			Transform NiveauDebloque = Instantiate(panneau_niveau_debloque7) as Transform;
			NiveauDebloque.localScale = level.transform.localScale;
		}
	}
}
