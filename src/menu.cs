/*
 * Shows end-of-round numbers by filling child counters from values taken from the level and saved
 * preferences. Awake finds the level, so child scripts can read menu.level in their Start. Start
 * copies the score, the current coins and the saved best, then connects counters and displays
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

public class menu : MonoBehaviour {
	public int score;
	public int best;
	public int total_cumule;
	public int total_piece;
	public int piece_gagne;
	public List<Nombre> liste;
	public basicLevel level;

	
	void Awake()
	{
		this.liste = new List<Nombre>();
		// Takes the first basicLevel found in the scene.
		this.level = FindObjectOfType<basicLevel>();
	}
	
	// Use this for initialization
	public virtual void Start () {
		this.score = this.level.Score;
		// The best score is kept under separate preference keys for hard and normal mode.
		this.best = PlayerPrefs.GetInt(this.level.hardMode ? "Hight Score Hard" : "Hight Score");
		this.total_cumule = 0;
		this.total_piece = 0;
		this.piece_gagne = this.level.Piece;
		connect();
		AfficherNombreMenu();
	}
	
	public void connect()
	{
		Debug.Log("Connection des nombres au menu");
		Nombre[] nombres = GetComponentsInChildren<Nombre>();
		foreach(Nombre nbr in nombres)
		{
			this.liste.Add(nbr);
		}
	}
	
	public void AfficherNombreMenu()
	{
		// Codes: "G" shows total coins, "g" shows coins from this round, "s" shows the score, "S"
		// shows the cumulative score, and any other code shows the best score.
		foreach(Nombre nbr in this.liste)
		{
			if( nbr.type.Equals("G"))
			{
				nbr.nombreAAfficher = this.total_piece;
			}
			else if( nbr.type.Equals("g") )
			{
				nbr.nombreAAfficher = this.piece_gagne;
			}
			else if( nbr.type.Equals("s") )
			{
				nbr.nombreAAfficher = this.score;
			}
			else if( nbr.type.Equals("S") )
			{
				nbr.nombreAAfficher = this.total_cumule;
			}
			else
			{
				nbr.nombreAAfficher = this.best;
			}
			nbr.AfficherNombre();
		}
	}
}
