/*
 * Activates Google Play Games as the Social platform once per run and keeps the object across
 * scenes, and later copies destroy themselves. It then asks the local user to sign in, and
 * `authentifie` becomes true only on success.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class gamePlayServiceConnect : MonoBehaviour
{
	
	public static bool authentifie;
	public static bool dejaInitialise = false;
	
	private void Start ()
	{
		if(dejaInitialise) {
			Destroy(gameObject);
			return;
		}
		
		DontDestroyOnLoad (gameObject);
		
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build ();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
		// Sign-in finishes asynchronously, so `authentifie` can still be false after Start
		// returns.
		Social.localUser.Authenticate ((bool success) => {
			if (success) {
				authentifie = true;
				Debug.Log ("Authentification Google play service réussite");
			} else {
				Debug.Log ("<color=red>Fatal error:</color>Authentification Google play service échouée");
			}
		});
		dejaInitialise = true;
	}
}
