/*
 * Logs a screen view for `scene` through the analytics component on the object tagged GA, adding "
 * Hard Mode" to the name when hard difficulty is on.
 */
using UnityEngine;

public class AnalyseGoogleScene : MonoBehaviour
{
	GoogleAnalyticsV4 googleAnalytics;
	public string scene;
	
	void Start ()
	{
		googleAnalytics = GameObject.FindWithTag ("GA").GetComponent<GoogleAnalyticsV4> ();
		// Only menu-type scenes keep their plain name here, so a level scene "Level1" is logged as
		// "Level1 Hard Mode" while "Shop" stays "Shop".
		if (difficulte.HardMode && !scene.Equals ("Home") && !scene.Equals ("Shop") && !scene.Equals ("FreeCoins") && !scene.Equals ("Chargement") && !scene.Equals ("Credits"))
			scene += " Hard Mode";
		googleAnalytics.LogScreen (scene);
		googleAnalytics.LogScreen (new AppViewHitBuilder ()
			.SetScreenName (scene));
	}
}
