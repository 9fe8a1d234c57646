/*
 * Starts loading one interstitial ad with StaticResources.InterstitialId on Start;
 * ShowInterstitial displays that same ad.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class HogsAdmobManager : MonoBehaviour {

	private InterstitialAd ad;

	// Use this for initialization
	void Start () {

		ad = new InterstitialAd (StaticResources.InterstitialId);
		AdRequest ar = new AdRequest.Builder ().Build ();
		ad.LoadAd (ar);


	}

	void ShowInterstitial() {
		ad.Show ();
	}

}
