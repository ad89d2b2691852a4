/*
 * Plays background music once per run: the first instance persists across scenes and starts the
 * AudioSource's own clip, muted when the mute preference is 1. Later copies destroy themselves.
 */
using UnityEngine;

public class musique : MonoBehaviour
{
	public AudioClip musique_boucle;
	public AudioClip musique_intro;
	private bool intro;

	private static bool alreadyInitialize = false;
	
	void Start ()
	{
		if(alreadyInitialize) {
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad (gameObject);

		intro = true;
		if (PlayerPrefs.GetInt ("mute") == 1) {
			GetComponent<AudioSource> ().mute = true;
			GetComponent<AudioSource> ().Play ();
		} else {
			GetComponent<AudioSource> ().mute = false;
			GetComponent<AudioSource> ().Play ();
		}
		
		alreadyInitialize = true;
	}

	void Update(){
		// About one second before the starting clip ends, this switches to `musique_boucle`, turns
		// looping on and restarts playback; `intro` then stays false, so the switch happens once.
		if (intro && GetComponent<AudioSource> ().time >= GetComponent<AudioSource> ().clip.length - 1) {
			GetComponent<AudioSource> ().clip = musique_boucle;
			GetComponent<AudioSource> ().loop = true;
			intro = false;
			GetComponent<AudioSource> ().Play ();
		}
	}
}
