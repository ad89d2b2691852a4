/*
 * Shows full-screen ads across scenes and does nothing while no-ads is owned. At startup it has
 * Chartboost cache an interstitial, shows the first one as soon as it is cached, and loads a
 * Google Mobile Ads interstitial to fall back on. `menuMort` counts death-menu visits and shows an
 * ad once the count passes three.
 */
using UnityEngine;
using ChartboostSDK;
using GoogleMobileAds.Api;

public class interstitial : MonoBehaviour
{

	private static bool alreadyInitialize = false;
	private bool afficherAd;
	private int nombreMenuMort;

	InterstitialAd myInterstitial;	
	
	void Start ()
	{
		if(alreadyInitialize) {
			Destroy(gameObject);
			return;
		}
		// When no-ads is already owned, nothing is cached or loaded, yet the object still persists
		// and sets the guard.
		if(!Purchaser.hasNoAd){
			nombreMenuMort = 0;
			afficherAd = true;
			Chartboost.cacheInterstitial (CBLocation.Default);
			Chartboost.setAutoCacheAds (true);
			Chartboost.didCacheInterstitial += didCacheInterstitial;
			myInterstitial = new InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");
			AdRequest request = new AdRequest.Builder()
				.AddKeyword("game")
					.Build();
			if (myInterstitial != null) {
				myInterstitial.LoadAd (request);
			}
		}
		DontDestroyOnLoad (gameObject);
		alreadyInitialize = true;
	}

	void didCacheInterstitial(CBLocation location){
		if(Purchaser.hasNoAd){return;}
		// `afficherAd` lets only the first cache event show an ad, and later cache events do
		// nothing.
		if (this.afficherAd) {
			AfficherAd();
			afficherAd = false;
		} 
	}
	
	public void menuMort(){
		if(Purchaser.hasNoAd){return;}
		nombreMenuMort++;
		// On the first visit, this asks for a Chartboost ad if none is cached.
		if (nombreMenuMort == 1 && !Chartboost.hasInterstitial (CBLocation.Default)) {
			Chartboost.cacheInterstitial (CBLocation.Default);
		}

		// From the fourth visit on, the cached Chartboost ad is shown; otherwise it asks for a new
		// one and tries the Google ad. The count resets only when an ad is actually shown.
		if (nombreMenuMort > 3) {
			if (Chartboost.hasInterstitial (CBLocation.Default)) {
				AfficherAd (); 
				nombreMenuMort = 0;
			}else{
				Chartboost.cacheInterstitial (CBLocation.Default);
				if (myInterstitial != null && myInterstitial.IsLoaded ()) {
					myInterstitial.Show ();			
					nombreMenuMort = 0;
				}				
			}
		}
	}

	public void AfficherAd(){
		if(Purchaser.hasNoAd){return;}
		Chartboost.showInterstitial (CBLocation.Default);
	}
}
