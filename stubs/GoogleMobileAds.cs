// Stand-in for the Google Mobile Ads SDK (an ad service): an interstitial loads at once and
// Show prints that it showed; it must then be loaded again.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build ()
			{
				return new AdRequest ();
			}
		}
	}

	public class InterstitialAd
	{
		string adUnitId;
		bool loaded;

		public InterstitialAd (string adUnitId)
		{
			this.adUnitId = adUnitId;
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
			if (loaded) {
				Debug.Log ("Interstitial shown (" + adUnitId + ")");
			}
			loaded = false;
		}
	}
}
