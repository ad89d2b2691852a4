// Stand-in for the Chartboost SDK (not the real one): what is asked to be cached is cached on a later frame,
// by a small component of its own; a show prints and uses up the cached ad.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation ();
	}

	public static class Chartboost
	{
		public static event Action<CBLocation> didCacheInterstitial;
		static bool autoCache;
		static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation> ();
		static readonly List<(CBLocation location, bool video)> asked = new List<(CBLocation, bool)> ();

		public static void cacheInterstitial (CBLocation location)
		{
			Ask (location, false);
		}

		public static void cacheRewardedVideo (CBLocation location)
		{
			Ask (location, true);
		}

		static void Ask (CBLocation location, bool video)
		{
			if (UnityEngine.Object.FindObjectOfType<Cache> () == null)
				UnityEngine.Object.DontDestroyOnLoad (new GameObject ("Chartboost").AddComponent<Cache> ().gameObject);
			if (!asked.Contains ((location, video)))
				asked.Add ((location, video));
		}

		public static bool hasInterstitial (CBLocation location)
		{
			return interstitials.Contains (location);
		}

		public static void showInterstitial (CBLocation location)
		{
			if (!interstitials.Remove (location))
				return;
			Debug.Log ("[Chartboost] interstitial shown");
			if (autoCache)
				cacheInterstitial (location);
		}

		public static void setAutoCacheAds (bool autoCacheAds)
		{
			autoCache = autoCacheAds;
		}

		class Cache : MonoBehaviour
		{
			void Update ()
			{
				foreach (var (location, video) in asked.ToArray ()) {
					asked.Remove ((location, video));
					Debug.Log ("[Chartboost] " + (video ? "rewarded video" : "interstitial") + " cached");
					if (!video && interstitials.Add (location))
						didCacheInterstitial?.Invoke (location);
				}
			}
		}
	}
}
