/*
 * Toggles sound through the "mute" preference, which other scripts check before playing effects.
 * It mutes the tagged music source, swaps the button sprite and logs an analytics event for each
 * change.
 */
using UnityEngine;
using UnityEngine.UI;

public class muteBouton : MonoBehaviour {
	public Sprite muteOn;
	public Sprite muteOff;
	public GoogleAnalyticsV4 googleAnalytics;
	
	private Image monSprite;
	private AudioSource laMusique;
	
	// Use this for initialization
	void Start () {
		laMusique = GameObject.FindWithTag("musique").GetComponent<AudioSource>();
		googleAnalytics = GameObject.FindWithTag("GA").GetComponent<GoogleAnalyticsV4>();
		monSprite = transform.GetComponent<Image>();
		// Reads the saved state at start so the icon matches a mute set earlier.
		if( PlayerPrefs.GetInt("mute") == 1 )
			monSprite.sprite = muteOn;
		else
			monSprite.sprite = muteOff;
	}
	
	public void click()
	{
		if( PlayerPrefs.GetInt("mute") == 1 )
		{
			PlayerPrefs.SetInt("mute",0);
			monSprite.sprite = muteOff;
			laMusique.mute = false;
			this.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Button").SetEventLabel("Remettre Son").SetEventAction("click"));

		}
		else
		{
			PlayerPrefs.SetInt("mute",1);
			laMusique.mute = true;
			monSprite.sprite = muteOn;
			this.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Button").SetEventLabel("Enlever Son").SetEventAction("click"));

		}
	}
}
