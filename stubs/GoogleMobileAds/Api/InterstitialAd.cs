// Stand-in for the Google Mobile Ads (AdMob) plug-in (an ad service, not rebuilt): no network;
// a loaded interstitial is shown once, as a printed line.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class InterstitialAd
	{
		string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request) => loaded = true;

		public void Show()
		{
			if (loaded)
				Console.WriteLine("interstitial " + adUnitId + " shown");
			loaded = false;
		}
	}
}
