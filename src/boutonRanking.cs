/*
 * On click, opens the leaderboard screen of the active social platform.
 */
using UnityEngine;

public class boutonRanking : MonoBehaviour {
	public void click(){
		Social.Active.ShowLeaderboardUI ();
	}
}
