/*
 * Keeps a single bottom banner across scenes, and later copies destroy themselves. Unless
 * `hasNoAd` is already set, the first instance creates, loads and shows a smart banner. `cacher`
 * hides the banner and `montrer` shows it, but `montrer` does nothing while no-ads is owned.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class banniere : MonoBehaviour
{
	BannerView banner;
	public static bool dejaInitialise = false;
	public bool isActivate;
	
	void Start ()
	{
		isActivate = false;

		if(dejaInitialise) {
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad (gameObject);
			
			// If Purchaser has not set `hasNoAd` yet, the banner is still created, and a later
			// no-ads purchase hides it through `cacher`.
			if (!Purchaser.hasNoAd) {
				isActivate = true;
				AdRequest request = new AdRequest.Builder ().AddKeyword ("game").Build ();
				banner = new BannerView ("YOUR_BANNER_AD_UNIT_ID", AdSize.SmartBanner, AdPosition.Bottom);
				if (banner != null) {
					banner.LoadAd (request);
				}
				montrer ();
			} else {
				cacher ();
			}
			dejaInitialise = true;
	}
	
	public void cacher(){
		if(banner != null)
			banner.Hide ();
	}
	
	public void montrer(){
		if (!Purchaser.hasNoAd && banner != null) {
			banner.Show ();
		}
	}
}
