// Stand-in for the Google Mobile Ads (AdMob) SDK (not the real one): no network, it prints what an ad would do.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdSize { SmartBanner }

	public enum AdPosition { Bottom }

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddKeyword (string keyword)
			{
				return this;
			}

			public AdRequest Build ()
			{
				return new AdRequest ();
			}
		}
	}

	public class BannerView
	{
		public BannerView (string adUnitId, AdSize size, AdPosition position)
		{
		}

		public void LoadAd (AdRequest request)
		{
		}

		public void Show ()
		{
			Debug.Log ("[GoogleMobileAds] banner shown");
		}

		public void Hide ()
		{
			Debug.Log ("[GoogleMobileAds] banner hidden");
		}
	}

	public class InterstitialAd
	{
		bool loaded;

		public InterstitialAd (string adUnitId)
		{
		}

		public void LoadAd (AdRequest request)
		{
			loaded = true;
		}

		public bool IsLoaded ()
		{
			return loaded;
		}

		public void Show ()
		{
			Debug.Log ("[GoogleMobileAds] interstitial shown");
			loaded = false;
		}
	}
}
