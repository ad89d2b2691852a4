/*
 * On first start, asks Chartboost to cache a rewarded video at the default location and turns on
 * auto-caching; the object persists and later copies destroy themselves.
 */
using UnityEngine;
using ChartboostSDK;

public class rewardedVideo : MonoBehaviour {

	private static bool alreadyInitialize = false;
	private int nombreMenuMort;
	
	void Start () {
		if(alreadyInitialize) {
			Destroy(gameObject);
			return;
		}
		Chartboost.cacheRewardedVideo (CBLocation.Default);
		Chartboost.setAutoCacheAds (true);
		DontDestroyOnLoad (gameObject);
		alreadyInitialize = true;
	}
}
